// AdInterstitial.cs imports this namespace (using Ad.Imobile.Ios;) but takes nothing from it; this empty class only lets that line resolve.
namespace Ad.Imobile.Ios
{
	static class NamespaceMarker
	{
	}
}
