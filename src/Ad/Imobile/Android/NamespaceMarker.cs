// AdInterstitial.cs imports this namespace (using Ad.Imobile.Android;) but takes nothing from it; this empty class only lets that line resolve.
namespace Ad.Imobile.Android
{
	static class NamespaceMarker
	{
	}
}
