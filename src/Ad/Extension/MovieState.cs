/*
 * States passed to MovieEvent handlers along with adName and data.
 */
namespace Ad.Extension
{
	/// <summary>
	/// 動画広告の状態
	/// </summary>
	public enum MovieState
	{
		LOAD_COMPLETE,
		FINISH,
		CLOSE,
		FAILD,
		PLAY,
		LOG,
		SKIP,
		NOT_LOAD,
	}
}
