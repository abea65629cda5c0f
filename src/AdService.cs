using System;

public class AdService
{
    private readonly IAdHandler handler;
    private readonly IAdProvider provider;

    public AdService(IAdHandler handler, IAdProvider provider)
    {
        this.handler = handler;
        this.provider = provider;
    }

    public void ShowRewardedVideo(string placement, Action onWatched)
    {
        handler.HandleStart(placement);
        provider.Show(placement, result =>
        {
            handler.HandleResult(result, placement);
            if (result == AdResult.Finished)
            {
                onWatched?.Invoke();
            }
        });
    }
}
