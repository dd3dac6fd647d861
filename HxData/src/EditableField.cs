/// <summary>
/// A nozzle position on the results window (FittingFilterForm): the flange fitted there and the
/// model type whose layout places it. The results window's twin of EditableControl.
/// </summary>
public interface EditableField
{
    FlangeDescription Nozzle { get; set; }

    ModelType2 ModelType { get; set; }
}
