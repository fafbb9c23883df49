namespace UI.StageSelect
{
	/// <summary>
	/// A stage button was tapped; index is its stage number.
	/// </summary>
	public delegate void ButtonTap(int index);
}
