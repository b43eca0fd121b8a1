/*
 * State node that shows its program number in a label whenever the number is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartStateBehaviour : StateBehaviour {
	public Text txtProgramNumber;
	private int _programNumber;

	public int programNumber {
		get {
			return _programNumber;
		}

		set {
			_programNumber = value;
			txtProgramNumber.text = _programNumber.ToString();
		}
	}
}
