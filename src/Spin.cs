/*
 * Runs a six-sector prize wheel. SpinIt starts the spin at a randomised speed in degrees per
 * second, and Update turns the wheel, slowing it linearly until its speed reaches zero. Update
 * then maps the resting angle to a sector, shows that sector's sprite in the prize window and adds
 * the matching booster. Close resets the spin state and closes the parent Bounce panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class Spin : MonoBehaviour {

	public GameObject prizeWindow;
	public GameObject spinAnimation;
	public UnityEngine.UI.Image prizeImage;
	public Sprite[] prizes;
	public UnityEngine.UI.Image[] images;
	public float speed = 270f;
	public float stop = 4f;

	private float initialPosition;
	private float current;
	private float posStart;
	private float posEnd;
	private float spinSpeed;
	private float stopTime;
	private bool spinning;
	private int prize = -1;
	private Vector3 initialScale;
	private GameControl.BoosterType[] prizeToType = {GameControl.BoosterType.Extra3Moves, GameControl.BoosterType.Keys,
													GameControl.BoosterType.Extra5Moves, GameControl.BoosterType.Pickaxe, GameControl.BoosterType.Rack, GameControl.BoosterType.OrdersBox};
	private GameObject circle;
	float scale = 1.5f;
	float timer = 1f;

	// Use this for initialization
	void Start () {


		if (prizeWindow != null) {
						prizeWindow.SetActive (false);
				}

		// prizes must hold at least as many sprites as images, and Update reads images by sector
		// index 0 to 5.
		for (int i = 0; i < images.Length; i++) {
			images[i].sprite = prizes[i];
		
		
		}
		initialPosition = transform.rotation.eulerAngles.z;
		current = initialPosition;

	}
	
	// Update is called once per frame
	void Update () {



		if (spinning) {

			if (spinSpeed > 0f){
				current -= spinSpeed*Time.deltaTime ;


						if (current < 0f) {
								current = 360f + current;
						}

				SetAngle(current);
				// Deceleration uses the base speed, not the randomised one. With speed 270, stop 4
				// and both random factors at 1, the wheel loses 67.5 degrees per second each
				// second and stops after 4 s, about 540 degrees later.
				spinSpeed -= 1f * speed / stopTime * Time.deltaTime;
			}
			else if (prize < 0){
						spinSpeed = 0f;
						// Each 60-degree band is one sector: current 100 gives degree 260 and
						// sector 4, which is Rack, while current 0 gives 360, clamped to sector 5.
						int degree = 360-Mathf.FloorToInt(current);
						int sectors = Mathf.Min(degree/60, 5);
						prizeWindow.SetActive(true);
						prizeImage.sprite = images[sectors].sprite;
						prize = sectors+1;
						spinning = false;
						SpinAnimation(false);
						GameControl.BoosterAdd(prizeToType[sectors],1);
						Timers.DailyPrizeEnable = false;

				}

		}
		
	}

	public void SpinIt(){

		if(prize>0)
			Close ();

		GameControl.audioPlayer.prizeSpin.play();
		spinSpeed = Random.Range(0.9f,1.1f)*speed;
		stopTime = Random.Range(0.9f,1.1f)*stop;
		spinning = true;
		SpinAnimation (true);
	}

	public void Close(){
		spinSpeed = 0f;
		stopTime = 0f;
		spinning = false;
		timer = 1f;
		prize = -1;
		if (circle != null) Destroy (circle);
		Bounce b = gameObject.GetComponentInParent<Bounce>();
		prizeWindow.SetActive(false);
		b.Close();
	}



	void SetAngle(float angle){
		
		Vector3 rotation = transform.rotation.eulerAngles;
		rotation.z = initialPosition + angle;
		transform.eulerAngles = rotation;
		
	}

	float GetAngle(){
		Vector3 rotation = transform.rotation.eulerAngles;
		return rotation.z - initialPosition;
	}

	void SpinAnimation(bool start = true){
			
		if (start) {
						if (circle != null) Destroy (circle);
						circle = Instantiate (spinAnimation, Vector3.zero, Quaternion.identity) as GameObject;
						circle.transform.parent = transform;
						circle.transform.localPosition = new Vector3 (0f, 0f, -50f);
						circle.transform.localScale = 200f * Vector3.one;
				} else
						Destroy (circle);
	
	}
}
