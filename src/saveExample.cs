/*
 * Copies the input field's text into savedString and shows it in the output text when saveGame is
 * called.
 */
using UnityEngine;
using UnityEngine . UI ;

[System.Serializable]
public class saveexample : MonoBehaviour {

  public InputField _inputField;
	public Text _outputText;

  public string savedString;

  // Use this for initialization
  public void Start () {
  }

  public void saveGame() {
    savedString = _inputField.text;
    _outputText.text = savedString;
  }
}
