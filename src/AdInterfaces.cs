using System;

public interface IAdHandler
{
    void HandleResult(AdResult result, string placement);
    void HandleStart(string placement);
}

public interface IAdProvider
{
    void Show(string placement, Action<AdResult> onResult);
}
