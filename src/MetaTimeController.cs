/*
 * Forwards elapsed time to the effect and lootbox systems. It does this once at construction, with
 * the time since gameTime's last play, and again on every Focus call, with the away time it is
 * given. Listeners are added before Start runs, so both receive the first interval.
 */
using System;
using System.Collections.Generic;


public class MetaTimeController : IFocus
{
    private GameTime gameTime;
    private Effect effect;
    private Lootboxery lootboxery;

    private List<IFocus> focusListners = new List<IFocus>();

    public MetaTimeController(GameTime gameTime, Effect effect, Lootboxery lootboxery)
    {
        this.gameTime = gameTime;
        this.effect = effect;
        this.lootboxery = lootboxery;

        AddFocusListners(effect, lootboxery);

        UnityEventHandler.Add(this);
        Start();
    }

    private void AddFocusListners(params IFocus[] listners)
    {
        foreach (var item in listners)
        {
            focusListners.Add(item);
        }
    }

    private void AdvanceTime(TimeSpan span)
    {
        foreach (var item in focusListners)
        {
            item.Focus(span);
        }
    }

    private void Start()
    {
        AdvanceTime(TimeService.Now - gameTime.LastPlayTime);
    }

    #region IFocus
    public void Focus(TimeSpan awayTime)
    {
        AdvanceTime(awayTime);
    }
    #endregion
}
