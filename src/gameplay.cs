/*
 * Sets up a gameplay level from the saved level_number and runs its scripted events. On Start,
 * level() activates the matching entry of levels, places the player and, for most levels, the
 * zoombi object, toggles scene objects and starts the load coroutine. After a delay, that
 * coroutine switches off the cameras and brings in the car and other objects. The instruction
 * panel's button calls instr to start the timer and joystick, and a trigger tagged run starts the
 * level-complete sequence. The fields are scene references assigned in the Inspector.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
public class gameplay : MonoBehaviour {
	/// <summary>
	/// cube and cuub1 to cuub15 are all hidden together by instr.
	/// </summary>
	public GameObject timer,cuub1,cuub2,cuub3,cuub4,cuub5,cuub6,cuub7,cuub8,cuub9,cuub10,cuub11,cuub12,cuub13,cuub14,cuub15,sstone, stone2, stone1, stone,cube,zoombi,stone_move,instructiopanel,rain,show_rain,josttick;
	public AudioSource levesound;
	public GameObject car1,girl_invistigator,player,levelcomplete;
	public GameObject []levels;
	/// <summary>
	/// timerstart stays false until instr sets it, and nothing in this class clears it again.
	/// </summary>
	public bool timerstart;
	/// <summary>
	/// camera1 to camera15 are all switched off together by load after its delay.
	/// </summary>
	public GameObject runing,dami,camera1,camera2,camera3,camera4,camera5,camera6,camera7,camera8,camera9,camera10,camera11,camera12,camera13,camera14,camera15;
	public GameObject girl_l_two,close_door,open_door,invorment;
    public AudioSource sound;
    // Use this for initialization
             void Start () {
		timerstart = false;
     
		level ();


	}
	/// <summary>
	/// Each level_number from 0 to 14 has its own branch, and any other value activates no level
	/// and starts no coroutine. The levels array needs at least 15 entries for the highest branch.
	/// Time scale is reset to 1 first because load waits on scaled time, which does not advance
	/// while the scale is 0.
	/// </summary>
	void level()
	{
        Time.timeScale = 1.0f;

        if (PlayerPrefs.GetInt ("level_number") == 0) {
			
			levels[0].SetActive (true);
			// Spawn points are fixed world coordinates written straight to the transform, and each
			// level sets its own.
			player.transform.position=new Vector3(9f,1f,-32f);
			player.transform.rotation = Quaternion.Euler(0, 0, 0);
           
            zoombi.transform.position = new Vector3 (16f, 0f, 173f);
			zoombi.transform.rotation=(Quaternion.Euler(0f,-179f,0f));
			invorment.SetActive (true);
			stone.SetActive (false);
			// load is started by its string name, so renaming the coroutine method would stop this
			// call from finding it.
			StartCoroutine ("load");
			rain.SetActive (true);
		}
		if (PlayerPrefs.GetInt ("level_number") == 1) {
            

            levels [1].SetActive (true);
			player.transform.position=new Vector3(8f,0f,-2f);
			player.transform.rotation = Quaternion.Euler(0, 0, 0);
			invorment.SetActive (true);
			sstone.SetActive (false);
			StartCoroutine ("load");
		}

		if (PlayerPrefs.GetInt ("level_number") == 2) {
            

           

            levels [2].SetActive (true);
			player.transform.position=new Vector3(16f,1f,-178f);
			player.transform.rotation = Quaternion.Euler(0, 0, 0);

			zoombi.transform.position = new Vector3 (20f, 0f, 42f);
			// Euler angles wrap every 360 degrees, so -546 on the y axis gives the same heading as
			// 174.
			zoombi.transform.rotation=(Quaternion.Euler(-3f,-546f,1f));
			stone.SetActive (false);
			StartCoroutine ("load");
			rain.SetActive (true);
			stone1.SetActive (false);
			stone2.SetActive (false);
		}
		if (PlayerPrefs.GetInt ("level_number") == 3) {
            

            levels [3].SetActive (true);
			player.transform.position=new Vector3(14f,0f,-177f);
			player.transform.rotation = Quaternion.Euler(0, 0, 0);
			zoombi.transform.position = new Vector3 (21f, 0f, 94f);
			zoombi.transform.rotation=(Quaternion.Euler(5f,-552f,-1f));
			StartCoroutine ("load");
			rain.SetActive (true);
		}
		if (PlayerPrefs.GetInt ("level_number") == 4) {
			levels [4].SetActive (true);
			player.transform.position=new Vector3(15f,1f,-151f);
			player.transform.rotation = Quaternion.Euler(0, 0, 0);

			StartCoroutine ("load");
		}

		if (PlayerPrefs.GetInt ("level_number") == 5) {
			levels [5].SetActive (true);
			player.transform.position=new Vector3(5f,1f,-171f);
			player.transform.rotation = Quaternion.Euler(0, 0, 0);

			StartCoroutine ("load");
		}
		if (PlayerPrefs.GetInt ("level_number") == 6) {
			levels [6].SetActive (true);
			player.transform.position=new Vector3(5f,1f,-171f);
			player.transform.rotation = Quaternion.Euler(0, 0, 0);
			zoombi.transform.position = new Vector3 (54f, 0f, 131f);
			zoombi.transform.rotation=(Quaternion.Euler(4f,-552f,-1f));
			StartCoroutine ("load");
			rain.SetActive (true);
		}
		if (PlayerPrefs.GetInt ("level_number") == 7) {
			levels [7].SetActive (true);
			player.transform.position=new Vector3(16f,2f,-148f);
			player.transform.rotation = Quaternion.Euler(0, 0, 0);
			zoombi.transform.position = new Vector3 (20f, 0f, 64f);
			zoombi.transform.rotation=(Quaternion.Euler(-3f,-546f,1f));
			invorment.SetActive (true);
			StartCoroutine ("load");
			rain.SetActive (true);
		}
		if (PlayerPrefs.GetInt ("level_number") == 8) {
			levels [8].SetActive (true);
			player.transform.position=new Vector3(-1f,1f,-20f);
			player.transform.rotation = Quaternion.Euler(0, 0, 0);
			zoombi.transform.position = new Vector3 (1f, 0f, 39f);
			zoombi.transform.rotation=(Quaternion.Euler(4f,-552f,-1f));
			StartCoroutine ("load");
			rain.SetActive (true);
		}

		if (PlayerPrefs.GetInt ("level_number") == 9) {
			levels [9].SetActive (true);
			player.transform.position=new Vector3(5f,1f,-171f);
			player.transform.rotation = Quaternion.Euler(0, 0, 0);
			zoombi.transform.position = new Vector3 (93f, 0f, 20f);
			zoombi.transform.rotation=(Quaternion.Euler(4f,-552f,-1f));
			StartCoroutine ("load");
		}

		if (PlayerPrefs.GetInt ("level_number") == 10) {
			levels [10].SetActive (true);
			player.transform.position=new Vector3(5f,1f,-171f);
			player.transform.rotation = Quaternion.Euler(0, 0, 0);

			StartCoroutine ("load");
		}
		if (PlayerPrefs.GetInt ("level_number") == 11) {
			levels [11].SetActive (true);
			player.transform.position=new Vector3(5f,1f,-171f);
			player.transform.rotation = Quaternion.Euler(0, 0, 0);
			zoombi.transform.position = new Vector3 (4f, 0f, 88f);
			zoombi.transform.rotation=(Quaternion.Euler(4f,-552f,-1f));
			StartCoroutine ("load");
			rain.SetActive (true);
		}
		if (PlayerPrefs.GetInt ("level_number") == 12) {
			levels [12].SetActive (true);
			player.transform.position=new Vector3(9f,1f,-32f);
			player.transform.rotation = Quaternion.Euler(0, 0, 0);
			zoombi.transform.position = new Vector3 (6f, 0f, 268f);
			zoombi.transform.rotation=(Quaternion.Euler(4f,-552f,-1f));
			StartCoroutine ("load");
		}
		if (PlayerPrefs.GetInt ("level_number") == 13) {
			levels [13].SetActive (true);
			player.transform.position=new Vector3(5f,1f,-171f);
			player.transform.rotation = Quaternion.Euler(0, 0, 0);

			StartCoroutine ("load");
		}
		if (PlayerPrefs.GetInt ("level_number") == 14) {
			levels [14].SetActive (true);
			player.transform.position=new Vector3(5f,1f,-171f);
			player.transform.rotation = Quaternion.Euler(0, 0, 0);
			zoombi.transform.position = new Vector3 (19f, 0f, 27f);
			zoombi.transform.rotation=(Quaternion.Euler(4f,-552f,-1f));
			StartCoroutine ("load");
		}
	}
	/// <summary>
	/// Waits 8 seconds of scaled time, then stops the level sound, hides show_rain and all fifteen
	/// cameras, and shows stone_move, girl_invistigator and car1. It runs at most once per scene
	/// load, because level() starts it in at most one branch.
	/// </summary>
	IEnumerator load()
	{
		yield return new WaitForSeconds (8f);
		levesound.Stop ();
		stone_move.SetActive (true);
		show_rain.SetActive (false);
		girl_invistigator.SetActive (true);
		camera1.SetActive (false);
		camera2.SetActive (false);
		camera3.SetActive (false);
		camera4.SetActive (false);
		camera5.SetActive (false);
		camera6.SetActive (false);
		camera7.SetActive (false);
		camera8.SetActive (false);
		camera9.SetActive (false);
		camera10.SetActive (false);
		camera11.SetActive (false);
		camera12.SetActive (false);
		camera13.SetActive (false);
		camera14.SetActive (false);
		camera15.SetActive (false);
		car1.SetActive (true);


	}
	/// <summary>
	/// Fires when a collider tagged run enters this object's trigger. Each such entry starts
	/// another showLevelComplete coroutine, swaps the closed door for the open one, shows runing
	/// and girl_l_two, and hides dami.
	/// </summary>
	void OnTriggerEnter(Collider col)
	{
		if (col.tag == "run") {
			StartCoroutine ("showLevelComplete");
			runing.SetActive (true);
			dami.SetActive (false);
			girl_l_two.SetActive (true);
			close_door.SetActive (false);
			open_door.SetActive (true);
		}
	}
	/// <summary>
	/// Shows the level-complete object 3 seconds of scaled time after the run trigger.
	/// </summary>
	IEnumerator showLevelComplete()
	{
		
		yield return new WaitForSeconds (3f);
		levelcomplete.SetActive (true);



	}
	/// <summary>
	/// Returns to the ui scene; the scene switch takes effect after the current frame, so the click
	/// sound call still runs here.
	/// </summary>
	public void home()
    {
        SceneManager.LoadScene("ui");
        this.sound.Play();
    }
    /// <summary>
    /// Handler for leaving the instruction panel: it restores normal time scale, shows the timer
    /// and joystick, sets timerstart, and hides cube and cuub1 to cuub15.
    /// </summary>
    public void instr()
	{
        Time.timeScale = 1.0f;
        timer.SetActive (true);
		instructiopanel.SetActive (false);
		josttick.SetActive (true);
		timerstart = true;
		cube.SetActive (false);
        cuub1.SetActive(false);
        cuub2.SetActive(false);
        cuub3.SetActive(false);
        cuub4.SetActive(false);
        cuub5.SetActive(false);
        cuub6.SetActive(false);
        cuub7.SetActive(false);
        cuub8.SetActive(false);
        cuub9.SetActive(false);
        cuub10.SetActive(false);
        cuub11.SetActive(false);
        cuub12.SetActive(false);
        cuub13.SetActive(false);
        cuub14.SetActive(false);
        cuub15.SetActive(false);
        this.sound.Play();
    }
}
