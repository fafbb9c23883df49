// AdInterstitial.cs imports this namespace (using App;) but takes nothing from it; this empty class only lets that line resolve.
namespace App
{
	static class NamespaceMarker
	{
	}
}
