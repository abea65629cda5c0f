/// <summary>
/// Mountain variant of Location that uses the mountain context and the front and back backgrounds
/// from the resource loader, and registers with the background controller after assigning them.
/// </summary>
public class MountainLocation : Location
{
	public MountainLocation(BackgroundController backgroundController, ResourceLoader resourceLoader) : base(backgroundController, resourceLoader) // метод далее изменения фонов
	{
		Context = resourceLoader.MountainContext;
		FrontBackground = ResourceLoader.FrontMountain;
		BackBackground = ResourceLoader.BackMountain;
		BackgroundController.AddBackground(this);
	}
	
	public override LocationName Name => LocationName.Mountain;
	public override LocationType Type => LocationType.Basic;

}
