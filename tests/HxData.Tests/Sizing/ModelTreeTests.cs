using System.Data;
using System.Windows.Forms;
using HxData.Model;
using Xunit;

namespace HxData.Tests.Sizing
{
    public class ModelTreeTests
    {
        private static ThreeStateTreeNode CaseNode(int modelCombId, ModelOptionType option)
        {
            CalculationCase calculationCase = new CalculationCase();
            calculationCase.ModelComb = new ModelComb { modelCombId = modelCombId };
            calculationCase.ModelOption = option;
            return new ThreeStateTreeNode(null, "model " + modelCombId, calculationCase, modelCombId, 0);
        }

        // A loaded run checks its models again by finding each combination's node under the groups
        // of the sizing form's model tree (FindNodeIn with the combination's id).
        [Fact]
        public void TheTreeFindsACaseByItsCombinationId()
        {
            using (ThreeStateTreeControl tree = new ThreeStateTreeControl())
            {
                ThreeStateTreeNode group = new ThreeStateTreeNode(null, "group", null, "group", 0);
                group.Nodes.Add(CaseNode(7, ModelOptionType.Glued));
                group.Nodes.Add(CaseNode(12, ModelOptionType.MechanicallyAffixed));
                tree.Nodes.Add(group);

                ThreeStateTreeNode found = tree.FindNodeIn(12, group.Nodes);

                Assert.NotNull(found);
                Assert.Equal(ModelOptionType.MechanicallyAffixed, ((CalculationCase)found.Payload).ModelOption);
                Assert.Null(tree.FindNodeIn(99, group.Nodes));
            }
        }

        // The tree bound to a list, grouped by a column (rows A a1, A a2, B b1): selecting b1,
        // a model one level down, makes its row (2) the list's current one.
        [Fact]
        public void SelectingANodeMakesItsRowCurrent()
        {
            DataTable table = new DataTable();
            table.Columns.Add("Group");
            table.Columns.Add("Name");
            table.Rows.Add("A", "a1");
            table.Rows.Add("A", "a2");
            table.Rows.Add("B", "b1");
            using (Form form = new Form())
            using (ThreeStateTreeControl tree = new ThreeStateTreeControl())
            {
                form.Controls.Add(tree);
                form.Show();
                tree.ConfigureMembers("models", "Name", "Name");
                tree.AddGroup(new CustomCommon.Group("groups", "Group"));
                tree.DataSource = table;

                tree.SelectedNode = tree.Nodes[1].Nodes[0];

                Assert.Equal("b1", tree.SelectedNode.Text);
                Assert.Equal(2, form.BindingContext[table].Position);
            }
        }
    }
}
