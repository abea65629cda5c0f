/*
 * Volcano variant of Location with a middle background layer from the resource loader next to the
 * front and back layers. It registers with the background controller once all three are set.
 */
using UnityEngine;

public class VolcanoLocation : Location
{
    private GameObject _middleBackground;

    public VolcanoLocation(BackgroundController backgroundController, ResourceLoader resourceLoader) : base(backgroundController, resourceLoader) // метод далее изменения фонов
    {
        Context = resourceLoader.VolcanoContext;
        FrontBackground = ResourceLoader.FrontVolcano;
        BackBackground = ResourceLoader.BackVolcano;
        _middleBackground = ResourceLoader.MiddleVolcano;
        BackgroundController.AddBackground(this);
    }

    public override LocationName Name => LocationName.Volcano;
    public override LocationType Type => LocationType.Basic;
    
    /// <summary>
    /// Returns front, back and middle, replacing the base two-element array.
    /// </summary>
    public override GameObject[] GetBackgrounds()
    {
        return new []{FrontBackground, BackBackground, _middleBackground};
    }
}
