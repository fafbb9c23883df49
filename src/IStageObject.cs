namespace EscapeSystem {
	/// <summary>
	/// StageBehavior の Init で子から探されて初期化されるステージのオブジェクト。
	/// </summary>
	public interface IStageObject {
		void Init(BaseGameManager manager);
	}
}
