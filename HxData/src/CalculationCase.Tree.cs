/// <summary>
/// The model tree of the sizing form finds a case's node by its combination's id
/// (GroupTreeView.FindNodeIn compares the text of the node's item with the id it is given).
/// </summary>
public partial class CalculationCase
{
    public override string ToString()
    {
        return ModelComb.modelCombId.ToString();
    }
}
