/*
 * Drives a small UI value picker shown through a Text or InputField. The value is a number between
 * min and max, an index into a string list, or an Off/On toggle. Up and Down step the value within
 * the range and rewrite the text, and Add takes typed input.
 */
using UnityEngine;
using UnityEngine.UI;

public class Selector : MonoBehaviour {

	public bool isLastNew;
	public bool isOnOff;
	public bool isList;
	public string[] list;
	public int value = 1;
	public int min = 1;
	public int max = 5;

	private Text display;
	private InputField field;

	void Awake(){
		display = gameObject.GetComponent<Text>();
		field = gameObject.GetComponent<InputField>();
	}

	// Use this for initialization
	void Start () {
		// List and toggle modes reset the value and range but leave the text unchanged until
		// Refresh, Up or Down runs. Both modes write to the Text component.
		if (isList) {
			value = 0;
			min = 0;
			max = list.Length - 1;
		} else if (isOnOff) {
			value = 0;
			min = 0;
			max = 1;
		} else if (display != null) {
			display.text = value.ToString ();
		} else if (field != null) {
			field.text = value.ToString ();
		}
	}
	
	// Update is called once per frame
	void Update () {	

	}

	public void Refresh(){
		if(isList){
			display.text = list[value];
		} else if (isOnOff) {
			display.text = (value == 0) ? "Off" : "On";
		} else if (display != null) {
			// With isLastNew, the top value shows as NEW; for example, min 1, max 5 and value 5
			// display NEW.
			display.text = (isLastNew && value == max)? "NEW" : value.ToString();
		} else if (field != null) {
			field.text = (isLastNew && value == max) ? "NEW" : value.ToString ();
		}
	}

	public void Up(){
		if (value < max) {
			value++;
			if(isList){
				display.text = list[value];
			} else if (isOnOff) {
				display.text = (value == 0) ? "Off" : "On";
			} else if (display != null) {
				display.text = (isLastNew && value == max)? "NEW" : value.ToString();
			} else if (field != null) {
				field.text = (isLastNew && value == max) ? "NEW" : value.ToString ();
			}
		}
	}

	public void Down(){
		if (value > min) {
			value--;
			if(isList){
				display.text = list[value];
			} else if (isOnOff) {
				display.text = (value == 0) ? "Off" : "On";
			} else if (display != null) {
				display.text = (isLastNew && value == max)? "NEW" : value.ToString();
			} else if (field != null) {
				field.text = (isLastNew && value == max) ? "NEW" : value.ToString ();
			}
		}
	}

	public void Add(string number){
		int newValue;

		// Input that is not a whole number, or lies outside min to max, is ignored, leaving both
		// value and text unchanged.
		if (int.TryParse (number, out newValue) && newValue >= min && newValue <= max) {
			value = newValue;

			if (display != null) {
				display.text = (isLastNew && value == max)? "NEW" : value.ToString();
			} else if (field != null) {
				field.text = (isLastNew && value == max) ? "NEW" : value.ToString ();
			}
		}

	}

}
