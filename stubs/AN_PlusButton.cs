// Stand-in for the +1 button of the native plugin. Nothing is drawn and its place is not kept: it
// keeps whether it is shown, prints each change, and a press (from the host's input) raises
// ButtonClicked.
using System;

public class AN_PlusButton
{
	public event Action ButtonClicked;
	public bool IsShowed { get; private set; }

	public AN_PlusButton(string url, AN_PlusBtnSize size, AN_PlusBtnAnnotation annotation)
	{
		IsShowed = true;
		Console.WriteLine("[+1] button made for " + url);
	}

	public void SetPosition(int x, int y) { }

	public void Show()
	{
		IsShowed = true;
		Console.WriteLine("[+1] button shown");
	}

	public void Hide()
	{
		if (IsShowed)
			Console.WriteLine("[+1] button hidden");
		IsShowed = false;
	}

	/// <summary>The player presses the button: only a shown one answers.</summary>
	public void Press()
	{
		if (!IsShowed)
		{
			Console.WriteLine("[+1] no button is shown");
			return;
		}
		Console.WriteLine("[+1] +1 given");
		if (ButtonClicked != null)
			ButtonClicked();
	}
}
