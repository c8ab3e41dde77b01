/// <summary>
/// The screens of the game scene, in the order of UserInterface.screens
/// </summary>
public enum ScreenName
{
    Titlescreen,
    Garage,
    Game,
}
