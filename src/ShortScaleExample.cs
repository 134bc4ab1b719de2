/*
 * Each frame, shows the input field's last parseable number on a label in short-scale form.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShortScaleExample : MonoBehaviour
{
	private void Update()
	{
		if (this.inputTarget.text != this.inputValue.ToString())
		{
			double parsed;
			// Unparseable text leaves inputValue unchanged, so the label keeps showing the
			// previous number.
			if (double.TryParse(this.inputTarget.text, out parsed))
			{
				this.inputValue = parsed;
			}
		}
		this.outputTarget.text = ShortScaleString.parseDouble(this.inputValue, 2, 1000.0, true);
	}

	public InputField inputTarget;

	private double inputValue;

	public Text outputTarget;
}
