// Stand-in for the Five SDK's types that the game names (global namespace): the config with its list of formats,
// the format, error codes, the ad object types and the listener interface the SDK calls back through.
using System.Collections.Generic;

public enum FiveAdFormat { W320_H180 }

public enum FiveAdErrorCode
{
	NETWORK_ERROR, NO_CACHED_AD, NO_FILL, BAD_APP_ID, STORAGE_ERROR, INTERNAL_ERROR, UNSUPPORTED_OS_VERSION, INVALID_STATE, BAD_SLOT_ID, SUPPRESSED
}

public class FiveAdConfig
{
	public List<FiveAdFormat> formats = new List<FiveAdFormat>();

	public FiveAdConfig(string appId)
	{
	}
}

public interface FiveAdInterface
{
}

public class FiveAdObject : FiveAdInterface
{
}

public class FiveAdW320H180 : FiveAdInterface
{
}

public interface FiveAdListener
{
	void OnFiveAdLoad(FiveAdInterface f);
	void OnFiveAdError(FiveAdInterface f, FiveAdErrorCode errorCode);
	void OnFiveAdClick(FiveAdInterface f);
	void OnFiveAdClose(FiveAdInterface f);
	void OnFiveAdStart(FiveAdInterface f);
	void OnFiveAdPause(FiveAdInterface f);
	void OnFiveAdResume(FiveAdInterface f);
	void OnFiveAdViewThrough(FiveAdInterface f);
	void OnFiveAdReplay(FiveAdInterface f);
}
