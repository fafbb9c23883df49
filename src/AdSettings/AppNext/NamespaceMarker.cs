// AdInterstitial.cs imports this namespace (using AdSettings.AppNext;) but takes nothing from it; this empty class only lets that line resolve.
namespace AdSettings.AppNext
{
	static class NamespaceMarker
	{
	}
}
