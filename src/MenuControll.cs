/*
 * Holds the settings menu and the camera controls for the board scene. Start reapplies saved
 * PlayerPrefs values to the scene, and each button handler changes one setting, updates its label
 * and writes the value back, so the stored keys carry settings across sessions. SetGuiSettings
 * only copies those stored strings into the labels. The camera methods place c1 at fixed poses,
 * mirrored in x and z and turned 180 degrees on yaw depending on desk._who and on CamFront or
 * CamBack. Some of these methods also enable c2 in place of c1 once moves have been recorded.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.scriptGame;
using unit = Assets.scriptGame.unit;


public class MenuControll : MonoBehaviour {
	public GameObject Btns;
	public GameObject Btn2;
	public GameObject Btn3;
	public GameObject Light;
	public GameObject ShadowBtn;
	public GameObject AILvlPlus;
	public GameObject AILvlMinus;
	public GameObject AILvlT;
	public Button CamPlus;
	public Text QualityLvl;
	public Button CamMinus;
	public GameObject GammaT;
	public GameObject Sound;
	public GameObject SoundTex;


	/// <summary>
	/// Only one of CamFront and CamBack is true at a time. Both are false after CamTop, RightCam
	/// and LeftCam, which also disable the zoom buttons; in that state CamerZoom matches neither
	/// branch and reapplies the last PosCam.
	/// </summary>
	bool CamBack;
	public static bool CamFront;
	public static bool MovCam = true;
	public Text Soud2;
	/// <summary>
	/// Zoom step held between -2 and 2. FrontCam and BackCam reset it to 0.
	/// </summary>
	int posCam;
	public Text StatCam;
	Vector3 RotCam;
	Vector3 PosCam;
	/// <summary>
	/// Set by checDemo to 0 when desk.bot is true and to 2 otherwise. The views from the Black end
	/// use -x.
	/// </summary>
	int x;



	public GameObject InformationBtn;

	void Start(){

		//Quality
		if (PlayerPrefs.HasKey("Quality")){
			// With no stored key, 0 is saved as well as applied, so later calls to ChengQuality
			// read a stored value.
			QualitySettings.SetQualityLevel (PlayerPrefs.GetInt("Quality"));
		} else{
			PlayerPrefs.SetInt("Quality" , 0);
			QualitySettings.SetQualityLevel (0);
		}

		// With no stored key, the overlay objects keep whatever state the scene gave them.
		if (PlayerPrefs.HasKey("InformationBtn")){
			if (PlayerPrefs.GetString("InformationBtn") == "ON"){
				desk.text_2.SetActive (true); 
				desk.text_1.SetActive (true);
				desk.d_desk.SetActive(true);
			}
			else{
				desk.text_1.SetActive (false); 
				desk.text_2.SetActive (false); 
				desk.d_desk.SetActive(false);
			}
		}



		if (PlayerPrefs.HasKey("Gamma")){
			// The value stored under Gamma is used as the light's intensity.
			Light.GetComponent<Light>().intensity = PlayerPrefs.GetFloat("Gamma");
		}
	
		if (PlayerPrefs.HasKey("Music")){
			if (PlayerPrefs.GetString("Music") == "ON"){
				Sound.GetComponent<AudioSource>().Play();
			}
			else {
				Sound.GetComponent<AudioSource>().Stop();
			}
		}

		// Sound2OnOff toggles rather than applies, so it is called only when the saved value differs
		// from the board sound's current state.
		if (PlayerPrefs.HasKey("Sound")){
			// A saved "OFF" with sound unmuted gives true != false, so Sound2OnOff runs and mutes.
			// A saved "ON" with sound unmuted gives false != false, and nothing changes.
			if ((PlayerPrefs.GetString("Sound") == "OFF") != desk.TopTop.mute){
				Sound2OnOff();
			}
		}

		if (PlayerPrefs.HasKey("Shad")){
			// A stored 1 gives hard shadows; any other stored value turns shadows off.
			if (PlayerPrefs.GetInt("Shad") == 1){
				Light.GetComponent<Light>().shadows = LightShadows.Hard;
			}
			else {
				Light.GetComponent<Light>().shadows = LightShadows.None;
			}
		}

		if (PlayerPrefs.HasKey("StatCam")){
			// The stored label is the inverse of the flag: "OFF" means desk.StaticCam is true.
			if (PlayerPrefs.GetString("StatCam") == "OFF"){
				desk.StaticCam = true;	
			}
			else {
				desk.StaticCam = false;	
			}
		}
		// Every load starts in the front view, which is the view CamerZoom's branches expect.
		CamFront = true;
		CamBack = false;
	}

	void Update(){
		

	}

	/// <summary>
	/// k is a delta that keeps the level within 0 to 3, and the label shows it one-based. With a
	/// stored 3 and k = 1, the sum 4 is out of range and nothing changes, including the label.
	/// SetGuiSettings passes 0 to reapply the level and refresh the label.
	/// </summary>
	public void ChengQuality(int k){
		int quality = 0;
		if (PlayerPrefs.HasKey("Quality")){
			quality = PlayerPrefs.GetInt("Quality");
		}
		if ((quality + k) >= 0 && (quality + k) <= 3){
			quality = quality + k;
			QualitySettings.SetQualityLevel (quality);
			QualityLvl.text = (1+quality).ToString();
			PlayerPrefs.SetInt("Quality" , quality);
		}
	}

	void checDemo(){
		if (desk.bot == true){
			x = 0;
		}
		else {
			x=2;
		}
	}

	public void ActivCamBtn(){
		if (Btns.activeSelf == true){
			Btns.SetActive (false);
		}
		else if (Btns.activeSelf == false){
			Btns.SetActive (true);
		}
	}

	/// <summary>
	/// posCam changes only when the new value stays in range. At posCam 2 with z = 1, it stays 2,
	/// but the camera is still repositioned. c1 is always enabled first; only case 0, when the
	/// static camera is off and moves exist, switches to c2 again.
	/// </summary>
	public void CamerZoom(int z) {
		checDemo();
		if ((posCam + z >= -2 && posCam + z <= 2)) {
			posCam = posCam + z;
		}
		unit.WhiteQueen.c2.enabled = false;
		unit.WhiteQueen.c1.enabled = true;
		// These views sit at negative z with yaw 0. The mirrored branch below uses positive z and
		// yaw 180. For example, case 1 without proVersin places White's front camera at (x, 16.2,
		// -9) and Black's at (-x, 16.2, 9).
		if ((desk._who == "White" && CamFront) || (desk._who == "Black" && CamBack)) {
			switch (posCam) {
				case 2:
					if (desk.proVersin == true) {
						PosCam = new Vector3 (x, 17f, -6.4f);
						RotCam = new Vector3 (70, 0, 0);
					} else {
						PosCam = new Vector3 (x, 18f, -6.4f);
						RotCam = new Vector3 (70, 0, 0);
					}
					desk.StaticCam = true;
					break;
				case 1:
					if (desk.proVersin == true) {
						PosCam = new Vector3 (x, 14.5f, -9);
						RotCam = new Vector3 (60, 0, 0);
					} else {
						PosCam = new Vector3 (x, 16.2f, -9);
						RotCam = new Vector3 (60, 0, 0);
					}
					desk.StaticCam = true;
					break;
				case 0:
					// Case 0 is the only step that can leave the camera non-static, and it follows
					// the saved StatCam choice.
					if (PlayerPrefs.GetString ("StatCam") == "OFF") {
						desk.StaticCam = true;
						unit.WhiteQueen.camMoved = false;
					} else {
						unit.WhiteQueen.camMoved = false;
						desk.StaticCam = false;
						if (unit.MoveBase.historymoves != null && unit.MoveBase.historymoves.Length > 0){
							unit.WhiteQueen.c1.enabled = false;
							unit.WhiteQueen.c2.enabled = true;
							unit.WhiteQueen.camMoved = false;
						}
					} 
					if (desk.proVersin == true) {
						PosCam = new Vector3 (x, 12f, -11);
						RotCam = new Vector3 (51, 0, 0);
					} else {
						PosCam = new Vector3 (x, 14, -11);
						RotCam = new Vector3 (52, 0, 0);
					}
					break;
				case -1:
					PosCam = new Vector3 (1, 12, -13.5f);
					RotCam = new Vector3 (40, 0, 0);
					desk.StaticCam = true;
					break;
				case -2:
					PosCam = new Vector3 (0, 10, -13.5f);
					RotCam = new Vector3 (35, 0, 0);
					desk.StaticCam = true;
					break;
			}
		} else if ((desk._who == "Black" && CamFront) || (desk._who == "White" && CamBack)) {

			switch (posCam) {
				case 2:
				PosCam = new Vector3 (-x, 18f, 6.4f);
					RotCam = new Vector3 (70, 180, 0);
					desk.StaticCam = true;
					break;
				case 1:
				PosCam = new Vector3 (-x, 16.2f, 9);
					RotCam = new Vector3 (60, 180, 0);
					desk.StaticCam = true;
					break;
				case 0:
					if (PlayerPrefs.GetString ("StatCam") == "OFF") {
						desk.StaticCam = true;
						unit.WhiteQueen.camMoved = false;
					} else {
						unit.WhiteQueen.camMoved = false;
						desk.StaticCam = false;		
						if (unit.MoveBase.historymoves != null && unit.MoveBase.historymoves.Length > 0){
							unit.WhiteQueen.c1.enabled = false;
							unit.WhiteQueen.c2.enabled = true;
							unit.WhiteQueen.camMoved = false;
						}
					}
				PosCam = new Vector3 (-x, 14, 11);
					RotCam = new Vector3 (52, 180, 0);
					break;
				case -1:
					desk.StaticCam = true;
					PosCam = new Vector3 (-1, 12, 13.5f);
					RotCam = new Vector3 (40, 180, 0);
					break;
				case -2:
					desk.StaticCam = true;
					PosCam = new Vector3 (0, 10, 13.5f);
					RotCam = new Vector3 (35, 180, 0);
					break;
			}
		}
		// The pose is applied even when neither branch ran, which reapplies the previous PosCam.
		unit.WhiteQueen.c1.transform.position = PosCam;
		unit.WhiteQueen.c1.transform.rotation = Quaternion.Euler(RotCam);
	}

	/// <summary>
	/// Looks straight down from a height of 20. The zoom buttons are disabled because CamerZoom
	/// needs CamFront or CamBack to be set.
	/// </summary>
	public void CamTop() {
		CamFront = false;
		CamBack = false;
		if (desk._who == "White"){
			unit.WhiteQueen.c1.transform.position = new Vector3(0, 20, 1);
			unit.WhiteQueen.c1.transform.rotation = Quaternion.Euler(90, 0, 0);
		}
		else if (desk._who == "Black"){
			unit.WhiteQueen.c1.transform.position = new Vector3(0, 20, -1);
			unit.WhiteQueen.c1.transform.rotation = Quaternion.Euler(90, 180, 0);
		}
		CamPlus.interactable = false;
		CamMinus.interactable = false;
		unit.WhiteQueen.c1.enabled = true;

	}

	/// <summary>
	/// Uses the same pose as CamerZoom case 0 without proVersin. corectirovka takes a z of the same
	/// sign as the camera's z.
	/// </summary>
	public void FrontCam() { 
		checDemo();
		if (desk._who == "Black") {
			unit.WhiteQueen.corectirovka = new Vector3 (0, 6, 5);
			unit.WhiteQueen.c1.transform.position = new Vector3 (-x, 14, 11);
			unit.WhiteQueen.c1.transform.rotation = Quaternion.Euler (52, 180, 0);
		} else if (desk._who == "White") {
			unit.WhiteQueen.corectirovka = new Vector3 (0, 6, -5);			
			unit.WhiteQueen.c1.transform.position = new Vector3 (x, 14, -11);
			unit.WhiteQueen.c1.transform.rotation = Quaternion.Euler (52, 0, 0);
		}
		// Only the front view hands over to c2 once moves exist; BackCam always leaves c1 enabled.
		if (unit.MoveBase.historymoves != null && unit.MoveBase.historymoves.Length > 0){
			unit.WhiteQueen.c1.enabled = false;
			unit.WhiteQueen.c2.enabled = true;
			unit.WhiteQueen.camMoved = false;
		}
		CamFront = true;
		CamBack = false;
		CamPlus.interactable = true;
		CamMinus.interactable = true;
		posCam = 0;
	}

	/// <summary>
	/// Mirror of FrontCam: the camera is placed at the other player's end of the board.
	/// </summary>
	public void BackCam() {
		checDemo();
		if (desk._who == "White") {
			unit.WhiteQueen.corectirovka = new Vector3 (0, 6, 5);
			unit.WhiteQueen.c1.transform.position = new Vector3 (-x, 14, 11);
			unit.WhiteQueen.c1.transform.rotation = Quaternion.Euler (52, 180, 0);
		} else if (desk._who == "Black") {
			unit.WhiteQueen.corectirovka = new Vector3 (0, 6, -5);
			unit.WhiteQueen.c1.transform.position = new Vector3 (x, 14, -11);
			unit.WhiteQueen.c1.transform.rotation = Quaternion.Euler (52, 0, 0);
		}
		unit.WhiteQueen.c1.enabled = true;
		CamFront = false;
		CamBack = true;
		CamPlus.interactable = true;
		CamMinus.interactable = true;
		posCam = 0;
	}

	/// <summary>
	/// Side view at x = ±11, mirrored for Black so that "right" is taken from the player's own
	/// side. LeftCam uses the opposite signs.
	/// </summary>
	public void RightCam() {
		CamPlus.interactable = false;
		CamMinus.interactable = false;
		CamFront = false;
		CamBack = false;
		unit.WhiteQueen.c1.enabled = true;
		if (desk._who == "White") {
			unit.WhiteQueen.c1.transform.position = new Vector3 (11, 14, 0);
			unit.WhiteQueen.c1.transform.rotation = Quaternion.Euler(52,-90,0);
		} else if (desk._who == "Black") {
			unit.WhiteQueen.c1.transform.position = new Vector3 (-11, 14, 0);
			unit.WhiteQueen.c1.transform.rotation = Quaternion.Euler(52,90,0);
		}
	}

	public void LeftCam() {
		CamPlus.interactable = false;
		CamMinus.interactable = false;
		CamFront = false;
		CamBack = false;
		unit.WhiteQueen.c1.enabled = true;
		if (desk._who == "White") {
			unit.WhiteQueen.c1.transform.position = new Vector3 (-11, 14, 0);
			unit.WhiteQueen.c1.transform.rotation = Quaternion.Euler(52,90,0);
		} else if (desk._who == "Black") {
			unit.WhiteQueen.c1.transform.position = new Vector3 (11, 14, 0);
			unit.WhiteQueen.c1.transform.rotation = Quaternion.Euler(52,-90,0);
		}
	}

	/// <summary>
	/// Each label changes only when its key exists. The label texts come from the same stored
	/// strings that the toggles write.
	/// </summary>
	public void SetGuiSettings(){
		if (PlayerPrefs.HasKey("InformationBtn")){
			InformationBtn.GetComponent<Text>().text = PlayerPrefs.GetString("InformationBtn");
		}
		if (PlayerPrefs.HasKey("Gamma")){
			GammaT.GetComponent<Text>().text = PlayerPrefs.GetFloat("Gamma").ToString("0.##");
		}
		if (PlayerPrefs.HasKey("LevlENgine")){
			AILvlT.GetComponent<Text>().text = PlayerPrefs.GetInt("LevlENgine").ToString();
		}
		if (PlayerPrefs.HasKey("Music")){
			SoundTex.GetComponent<Text>().text = (PlayerPrefs.GetString("Music"));
		}
		if (PlayerPrefs.HasKey("Sound")){
			Soud2.text = (PlayerPrefs.GetString("Sound"));
		}
		if (PlayerPrefs.HasKey("StatCam")){
			StatCam.text = (PlayerPrefs.GetString("StatCam"));
		}
		if (PlayerPrefs.HasKey("ShadOn")){
			ShadowBtn.GetComponent<Text>().text = PlayerPrefs.GetString("ShadOn");
		}
		//Quality
			ChengQuality(0);
	}

	public void ShadowOnOf(){
		// The current state is read from the light, not from prefs. Both keys are written so that
		// Start (which reads Shad) and SetGuiSettings (which reads ShadOn) agree.
		if (Light.GetComponent<Light>().shadows != LightShadows.None){
			ShadowBtn.GetComponent<Text>().text = "OFF";
			PlayerPrefs.SetString("ShadOn", "OFF");			
			Light.GetComponent<Light>().shadows = LightShadows.None;
			PlayerPrefs.SetInt("Shad", 0);
		}
		else {
			ShadowBtn.GetComponent<Text>().text = "ON";
			PlayerPrefs.SetString("ShadOn", "ON");
			Light.GetComponent<Light>().shadows = LightShadows.Hard;
			PlayerPrefs.SetInt("Shad", 1);

		}
	}

	public void InformationOnOf(){
		// The overlay turns off only when both texts are active. If just one is active, pressing
		// turns everything on.
		if (desk.text_1.activeSelf == true && desk.text_2.activeSelf == true){
			InformationBtn.GetComponent<Text>().text = "OFF";
			PlayerPrefs.SetString("InformationBtn", "OFF");
			desk.text_1.SetActive (false); 
			desk.text_2.SetActive (false); 
			desk.d_desk.SetActive(false);
		}
		else {
			InformationBtn.GetComponent<Text>().text = "ON";
			PlayerPrefs.SetString("InformationBtn", "ON");
			desk.d_desk.SetActive(true);
			desk.text_1.SetActive (true); 
			desk.text_2.SetActive (true); 
		}
	}

	/// <summary>
	/// Defaults to 0.85 when nothing is stored and stays within 0 to 8. For example, 0.85 plus 0.1
	/// gives 0.95, shown as "0.95" with at most two decimals.
	/// </summary>
	public void LightGamma(float m){
		float gamma = 0.85f;
		if (PlayerPrefs.HasKey("Gamma")){
			gamma = PlayerPrefs.GetFloat("Gamma");
		}
		if ((gamma + m >= 0f && gamma + m <= 8f)){
			gamma = gamma + m;
			GammaT.GetComponent<Text>().text = gamma.ToString("0.##");
			Light.GetComponent<Light>().intensity = gamma;
			PlayerPrefs.SetFloat("Gamma", gamma);
		}
	}

	/// <summary>
	/// Defaults to 10 and stays within 0 to 20. Only the stored value and its label change here.
	/// </summary>
	public void AI_Lvl(int l){
		int levlEng = 10;
		if (PlayerPrefs.HasKey("LevlENgine")){
			levlEng = PlayerPrefs.GetInt("LevlENgine");
		}
		if ((levlEng + l >= 0 && levlEng + l <= 20)){
			levlEng = levlEng + l;
			AILvlT.GetComponent<Text>().text = levlEng.ToString();
			PlayerPrefs.SetInt("LevlENgine", levlEng);
		}
	}

	public void Sound_swith(){
		// The state is read from the AudioSource itself, so the button stays in step even when
		// Start changed playback.
		if (Sound.GetComponent<AudioSource>().isPlaying == true){
			Sound.GetComponent<AudioSource>().Stop();
			SoundTex.GetComponent<Text>().text = ("OFF");
			PlayerPrefs.SetString("Music", "OFF");
		} else {
			Sound.GetComponent<AudioSource>().Play();
			SoundTex.GetComponent<Text>().text = ("ON");
			PlayerPrefs.SetString("Music", "ON");
		}
	}

	/// <summary>
	/// Restores defaults for light, overlay, shadows, music and static camera, and saves each one.
	/// Board sound, quality and engine level are left as they are.
	/// </summary>
	public void ResetSettings(){
		
		Light.GetComponent<Light>().intensity = 0.85f;
		GammaT.GetComponent<Text>().text = ("0.85");
		PlayerPrefs.SetFloat("Gamma", 0.85f);

		
		InformationBtn.GetComponent<Text>().text = "ON";
		PlayerPrefs.SetString("InformationBtn", "ON");
		desk.text_1.SetActive (true);
		desk.text_2.SetActive (true);

		ShadowBtn.GetComponent<Text>().text = "OFF";
		PlayerPrefs.SetString("ShadOn", "OFF");		
		Light.GetComponent<Light>().shadows = LightShadows.None;
		PlayerPrefs.SetInt("Shad", 0);


		PlayerPrefs.SetString("Music", "OFF");
		Sound.GetComponent<AudioSource>().Stop();
		SoundTex.GetComponent<Text>().text = ("OFF");

		desk.d_desk.SetActive(true);

		StatCam.text = "ON";
		PlayerPrefs.SetString("StatCam", "ON");
		// "ON" pairs with StaticCam false, the same inverse that SetStatCam uses.
		desk.StaticCam = false;		

	}

	/// <summary>
	/// Flips desk.TopTop.mute and sets every piece's AudioSource in UnitArray to the same state, so
	/// piece sounds follow the board sound. Pieces without an AudioSource are skipped. The new
	/// state is saved and shown.
	/// </summary>
	public void Sound2OnOff() {
		if (desk.TopTop.mute == false) {
			desk.TopTop.mute = true;
			GameObject unitToMove;
			GameObject[,] UnitArray = unit.SetUnitToDefaulPosition.UnitArray;
			int i;
			int lenth = UnitArray.GetLength (0);
			int j;
			int lenth1 = UnitArray.GetLength (1);
			for (i = 0; i < lenth; i++) {
				for (j = 0; j < lenth1; j++) {
					unitToMove = UnitArray [i, j];
					if (unitToMove.GetComponent<AudioSource> ()) {
						unitToMove.GetComponent<AudioSource> ().mute = true;
					}
				}
			}
			Soud2.text = ("OFF");
			PlayerPrefs.SetString ("Sound", "OFF");
		} else {
			desk.TopTop.mute = false;
			GameObject unitToMove;
			GameObject[,] UnitArray = unit.SetUnitToDefaulPosition.UnitArray;
			int i;
			int lenth = UnitArray.GetLength (0);
			int j;
			int lenth1 = UnitArray.GetLength (1);
			for (i = 0; i < lenth; i++) {
				for (j = 0; j < lenth1; j++) {
					unitToMove = UnitArray [i, j];
					if (unitToMove.GetComponent<AudioSource> ()) {
						unitToMove.GetComponent<AudioSource> ().mute = false;
					}
				}
			}
			Soud2.text = ("ON");
			PlayerPrefs.SetString ("Sound", "ON");
		}
	}

	public void SetStatCam(){
		// The label is the inverse of the flag: making the camera static shows "OFF".
		if (desk.StaticCam == false){
			desk.StaticCam = true;
			StatCam.text = "OFF";
			PlayerPrefs.SetString("StatCam", "OFF");
		}
		else{
			desk.StaticCam = false;
			StatCam.text = "ON";
			PlayerPrefs.SetString("StatCam", "ON");
		}
	}
}
