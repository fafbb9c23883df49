namespace EscapeSystem {
	/// <summary>
	/// アップ画面のタップオブジェクト。
	/// </summary>
	public class UpObjEvent : IObjEvent {
	}
}
