// AdInterstitial.cs imports this namespace (using ASMaster;) but takes nothing from it; this empty class only lets that line resolve.
namespace ASMaster
{
	static class NamespaceMarker
	{
	}
}
