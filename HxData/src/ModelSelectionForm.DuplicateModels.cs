/*
 * Keeps the form's tree of duplicate model combinations in step with the duplicateModels list,
 * checks tree nodes recursively, loads model files picked in a file dialog, and fills the
 * controls' captions from StringTable. LoadModelIntoTree and RemoveModelFromTree both build a
 * model's node through GetNodes with the same title key, so adding and removing go through the
 * same node construction. SelectFilesAndLoad sends each chosen file to LoadModels, which is
 * defined elsewhere in the form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

public partial class ModelSelectionForm : CustomForms.PersistStateForm, IModelSelectionView
{
    void LoadModelIntoTree(HxData.Model.DuplicateModelComb model)
    {
        // A model that is already in the list is ignored, so calling this twice with the same
        // model adds only one root node.
        if (duplicateModels.Contains(model))
            return;

        duplicateModels.Add(model);

        // If GetNodes fails, the model stays in duplicateModels but no node is added to the tree.
        if (!GetNodes(StringTable.tne(63501), new[] { model }, out var node1))
            return;

        modelTree.RootNodes.Add(node1);
        node1.ExpandAll();
    }

    void RemoveModelFromTree(HxData.Model.DuplicateModelComb model)
    {
        duplicateModels.Remove(model);

        // The node is built again with the same title key and a single-model array, and that
        // result is what gets removed from the roots; the return value of GetNodes is not checked
        // here.
        GetNodes(StringTable.tne(63501), new[] { model }, out var node1);
        modelTree.RootNodes.Remove(node1);
    }

    /// <summary>
    /// Use Recursion to check all nodes.
    /// </summary>
    /// <param name="nodes">A TreeNodeCollection of Nodes to be checked.</param>
    void MarkTreeNodes(TreeNodeCollection nodes)
    {
        // Checks every node depth-first: each node in the collection is checked, then its
        // children, so calling this on the roots checks the whole tree.
        for (int i = 0; i < nodes.Count; i++)
        {
            var node = nodes[i] as CheckNode;

            var x = node;
            x.CheckBoxState = true;

            if (node.Nodes.Count > 0)
                MarkTreeNodes(node.Nodes);
        }
    }

    private void SelectFilesAndLoad(object sender, EventArgs e)
    {
        using (OpenFileDialog openFileDialog = new OpenFileDialog())
        {
            // Multiselect lets one dialog return several files, and the default extension is added
            // when the user types a name without one.
            openFileDialog.AddExtension = true;
            openFileDialog.DefaultExt = StringTable.tne(38337);
            openFileDialog.Filter = StringTable.tne(38341);
            openFileDialog.Multiselect = true;
            openFileDialog.Title = StringTable.tne(64431);

            // Cancelling the dialog returns before the cursor changes or anything is loaded.
            if (openFileDialog.ShowDialog() != DialogResult.OK)
                return;

            try
            {
                Cursor = Cursors.WaitCursor;
                var files1 = openFileDialog.FileNames;
                // Files are loaded one at a time in the order the dialog returns them; the finally
                // block restores the cursor even if LoadModels throws.
                for (int index = 0; index < files1.Length; ++index)
                {
                    var files = files1[index];
                    LoadModels(files);
                }
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }
    }

    void ApplyLocalizedText()
    {
        TwentySecondLabel.Text = StringTable.tne(20748);
        TwentyFirstLabel.Text = StringTable.tne(64456);
        TwentiethLabel.Text = StringTable.tne(54545);
        EighteenthLabel.Text = StringTable.tne(25122);
        NineteenthLabel.Text = StringTable.tne(25102);
        TwentyThirdLabel.Text = StringTable.tne(10204);
        SeventeenthLabel.Text = StringTable.tne(25672);
        ThirteenthLabel.Text = StringTable.tne(64468);
        SixteenthLabel.Text = StringTable.tne(25752);
        FifteenthLabel.Text = StringTable.tne(25729);
        FourteenthLabel.Text = StringTable.tne(25708);
        FirstRadioButton.Text = StringTable.tne(64482);
        // Both radio buttons take the same string key, so they show the same caption.
        SecondRadioButton.Text = StringTable.tne(64482);
        DetailsGroup.Text = StringTable.tne(63702);
        ModelInfoGroup.Text = StringTable.tne(64497);
        SecondLabel.Text = StringTable.tne(64518);
        FirstLabel.Text = StringTable.tne(64527);
        TwelfthLabel.Text = StringTable.tne(30689);
        EleventhLabel.Text = StringTable.tne(64534);
        TenthLabel.Text = StringTable.tne(64550);
        NinthLabel.Text = StringTable.tne(64562);
        TwentySixthLabel.Text = StringTable.tne(63673);
        TwentyFourthLabel.Text = StringTable.tne(64574);
        TwentyFifthLabel.Text = StringTable.tne(63693);
        TwentySeventhLabel.Text = StringTable.tne(26934);
        FourthGroup.Text = StringTable.tne(64587);
        FifthGroup.Text = StringTable.tne(64605);
        SecondGroup.Text = StringTable.tne(64621);
        ThirdGroup.Text = StringTable.tne(64650);
        ThirdCheckBox.Text = StringTable.tne(64660);
        SecondCheckBox.Text = StringTable.tne(64681);
        FirstCheckBox.Text = StringTable.tne(64700);
        FirstGroup.Text = StringTable.tne(64716);
        EighthLabel.Text = StringTable.tne(64745);
        SeventhLabel.Text = StringTable.tne(64758);
        SixthLabel.Text = StringTable.tne(64769);
        FifthLabel.Text = StringTable.tne(64783);
        FourthLabel.Text = StringTable.tne(64799);
        ThirdLabel.Text = StringTable.tne(64813);
    }
}
