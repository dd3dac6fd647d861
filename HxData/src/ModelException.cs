using System;

/// <summary>
/// A model that cannot be built as asked. The sizing run reports its message beside the other
/// candidates' results (AreaCalculator2.HandleFailure) instead of as an unexpected error.
/// </summary>
public class ModelException : Exception
{
    public ModelException(string message)
        : base(message)
    {
    }
}

/// <summary>The model is not offered for the engineering standard and production location asked.</summary>
public class SizingException : ModelException
{
    public SizingException(string message)
        : base(message)
    {
    }
}

/// <summary>The construction needs L-frames and the model has none for its site and plate material.</summary>
public class MissingLFrameException : ModelException
{
    public MissingLFrameException()
        : base("No L-frame for this model, production location and plate material.")
    {
    }
}
