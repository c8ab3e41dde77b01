// Stand-in for the Soomla store's namespace, which Settings.cs imports and uses nothing from.
namespace Soomla
{
}
