/*
 * Fills the form's labels, group boxes, radio buttons and check boxes with texts fetched from
 * StringTable.GetText2 by numeric id. It also walks a tree-node collection and marks every node
 * that has children as unchecked, at any depth. ApplyLocalizedTexts only assigns captions and
 * reads no other form state.
 */
using System.Windows.Forms;

public partial class HeatExchangerForm : CustomForms.PersistStateForm, IConversionView
{
	private void ApplyLocalizedTexts()
	{
		LabelUser.Text = StringTable.GetText2(20484);
		LabelPort.Text = StringTable.GetText2(63160);
		FlowLabel.Text = StringTable.GetText2(50145);
		InletLabel.Text = StringTable.GetText2(24749);
		LabelPath.Text = StringTable.GetText2(24729);
		LabelToken.Text = StringTable.GetText2(10198);
		LabelUnit.Text = StringTable.GetText2(25299);
		LabelSection.Text = StringTable.GetText2(63190);
		LabelLimit.Text = StringTable.GetText2(25379);
		LabelRange.Text = StringTable.GetText2(25356);
		LabelCounter.Text = StringTable.GetText2(25335);
		// Both radio buttons use id 63329, so they always show the same caption.
		RadioOptionFirst.Text = StringTable.GetText2(63329);
		BottomRadio.Text = StringTable.GetText2(63329);
		GroupBoxSummary.Text = StringTable.GetText2(67055);
		GroupBoxDetails.Text = StringTable.GetText2(70708);
		LabelCaption.Text = StringTable.GetText2(66497);
		LabelTitle.Text = StringTable.GetText2(66518);
		LabelSubtitle.Text = StringTable.GetText2(30316);
		LabelDetail.Text = StringTable.GetText2(70729);
		LabelDescription.Text = StringTable.GetText2(62698);
		LabelInfo.Text = StringTable.GetText2(62670);
		LabelSchedule.Text = StringTable.GetText2(62799);
		HeatCaptionLabel.Text = StringTable.GetText2(62836);
		LabelMode.Text = StringTable.GetText2(69974);
		HxLabel.Text = StringTable.GetText2(26561);
		GroupBoxNotes.Text = StringTable.GetText2(70745);
		GroupBoxFooter.Text = StringTable.GetText2(68395);
		GroupBoxOptions.Text = StringTable.GetText2(68265);
		GroupBoxAdvanced.Text = StringTable.GetText2(67245);
		CheckBoxLogging.Text = StringTable.GetText2(67396);
		CheckBoxVisible.Text = StringTable.GetText2(67348);
		CheckBoxEnabled.Text = StringTable.GetText2(67310);
		AdvancedGroup.Text = StringTable.GetText2(67446);
		LabelError.Text = StringTable.GetText2(67740);
		LabelPrompt.Text = StringTable.GetText2(67698);
		LabelWarning.Text = StringTable.GetText2(67655);
		LabelNote.Text = StringTable.GetText2(67607);
		LabelHint.Text = StringTable.GetText2(67559);
		LabelStatus.Text = StringTable.GetText2(67510);
	}

	/// <summary>
	/// Walks the collection depth-first, treating each node as a ThreeStateTreeNode, and recurses
	/// into each node's children.
	/// </summary>
	private void MarkNodesRecursively(TreeNodeCollection root)
	{
		for (int num = 0; num < root.Count; num++)
		{
			ThreeStateTreeNode node = root[num] as ThreeStateTreeNode;
			// Only nodes with children get IsUnchecked set and are descended into. Leaf nodes keep
			// their state and end the recursion, so in a parent with two leaf children only the
			// parent changes.
			if (node.Nodes.Count > 0)
			{
				node.IsUnchecked = true;
				MarkNodesRecursively(node.Nodes);
			}
		}
	}
}
