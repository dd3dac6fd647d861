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
            // The combination id is the node's key, which is what FindNodeIn searches by.
            return new ThreeStateTreeNode(null, "model " + modelCombId, calculationCase, modelCombId, 0);
        }

        // A loaded run checks its models again by finding each combination's node under the groups
        // of the sizing form's model tree (FindNodeIn with the combination's id).
        [Fact]
        public void TheTreeFindsACaseByItsCombinationId()
        {
            using (ThreeStateTreeControl tree = new ThreeStateTreeControl())
            {
                // The group node carries no payload, only a text key.
                ThreeStateTreeNode group = new ThreeStateTreeNode(null, "group", null, "group", 0);
                group.Nodes.Add(CaseNode(7, ModelOptionType.Glued));
                group.Nodes.Add(CaseNode(12, ModelOptionType.MechanicallyAffixed));
                tree.Nodes.Add(group);

                // The search starts from the group's children, not from the tree root.
                ThreeStateTreeNode found = tree.FindNodeIn(12, group.Nodes);

                Assert.NotNull(found);
                Assert.Equal(ModelOptionType.MechanicallyAffixed, ((CalculationCase)found.Payload).ModelOption);
                // An id with no node gives null.
                Assert.Null(tree.FindNodeIn(99, group.Nodes));
            }
        }
    }
}
