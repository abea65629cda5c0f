/*
 * Forest variant of Location that adds a middle background layer from the resource loader
 * alongside the front and back layers.
 */
using UnityEngine;

public class ForestLocation : Location
{
    private GameObject _middleBackground;

    public ForestLocation(BackgroundController backgroundController, ResourceLoader resourceLoader) : base(backgroundController, resourceLoader) // метод далее изменения фонов
    {
        Context = resourceLoader.ForestContext;
        FrontBackground = ResourceLoader.FrontForest;
        BackBackground = ResourceLoader.BackForest;
        _middleBackground = ResourceLoader.MiddleForest;
        BackgroundController.AddBackground(this);
    }

    public override LocationName Name => LocationName.Forest;
    public override LocationType Type => LocationType.Basic;
    
    /// <summary>
    /// Overrides the base two-layer array so callers also get the middle layer, in the order front,
    /// back, middle.
    /// </summary>
    public override GameObject[] GetBackgrounds()
    {
        return new []{FrontBackground, BackBackground, _middleBackground};
    }
}
