using HxData.Model;

public class InputModelMapper
{
    /// <summary>
    /// Initializes a new instance of the InputModelMapper class.
    /// </summary>
    public InputModelMapper(ModelComb modelComb, ModelOptionType modelOption)
    {
        this.ModelComb = modelComb;
        this.ModelOption = modelOption;
    }

    /// <summary>
    /// Copy construct from InputModel
    /// </summary>
    public InputModelMapper(HxRemoting.Input.v2.InputModel im)
    {
        // Throws NullReferenceException when im is null.
        this.ModelComb = im.ModelComb;
        this.ModelOption = im.ModelOption;
    }


    /// <summary>
    /// Leaves both properties at their defaults, and the private setters keep them that way.
    /// </summary>
    public InputModelMapper()
    {
    }

    /// <summary>
    /// gets the model combination
    /// </summary>
    public ModelComb ModelComb { get; private set; }

    /// <summary>
    /// gets the model option
    /// </summary>
    public ModelOptionType ModelOption { get; private set; }

    
    // return an Hx Remoting Input definition
    public HxRemoting.Input.v2.InputModel ToInputModel()
    {
        // Builds a fresh packet on each call, so reassigning its properties leaves this mapper
        // unchanged.
        HxRemoting.Input.v2.InputModel m = new HxRemoting.Input.v2.InputModel();
        m.ModelComb = this.ModelComb;
        m.ModelOption = this.ModelOption;

        return m;
    }

}
