using System;

public interface ICopyable
{
    ICopyable Clone();

    event EventHandler Changed;

    event EventHandler Refreshed;
}
