/// <summary>
/// Desert variant of Location that takes the desert context and the front and back backgrounds from
/// the resource loader, then registers with the background controller once they are assigned.
/// </summary>
public class DesertLocation : Location
{
    public DesertLocation(BackgroundController backgroundController, ResourceLoader resourceLoader) : base(backgroundController, resourceLoader) // метод далее изменения фонов
    {
        Context = resourceLoader.DesertContext;
        FrontBackground = ResourceLoader.FrontDesert;
        BackBackground = ResourceLoader.BackDesert;
        BackgroundController.AddBackground(this);
    }

    public override LocationName Name => LocationName.Desert;
    public override LocationType Type => LocationType.Basic;
}
