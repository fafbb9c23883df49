namespace UI
{
	/// <summary>
	/// A UI part set up with the scene manager; UIManager.Init calls Init on every one under it.
	/// </summary>
	public interface IUIObject
	{
		void Init(BaseGameManager manager);
	}
}
