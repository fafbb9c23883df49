// AdInterstitial.cs imports this namespace (using AdSettings.Advertsing;) but takes nothing from it; this empty class only lets that line resolve.
namespace AdSettings.Advertsing
{
	static class NamespaceMarker
	{
	}
}
