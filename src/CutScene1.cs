/*
 * Plays an opening cutscene in which the oGangstar, oUI and oKidnaped objects are hidden while the
 * scene1 view, aimed at the car, is shown, and the gangstar and kidnaped transforms slide forward
 * each frame. The stopTime coroutine then runs the handover. After CutSceneTime it switches to the
 * police car and its camera. It then starts the police car moving and the Interceptor's Traffic
 * component. After another CutSceneTime it enables car control, the UI and the pursuit,
 * deactivates this object and brings back the RCC camera. The isCar flag of the ChangeToCar
 * component decides whether the car light shows and whether useCar is called.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CutScene1 : MonoBehaviour {

    public Transform gangstar;
    public Transform kidnaped;
    public Transform ChangeToCar;
    public GameObject oGangstar;
    public GameObject oUI;
    public GameObject oKidnaped;
    public Transform policeCar;
    public GameObject policeCarCam;
    public GameObject policeSiren;

    public float speed;
    public float CutSceneTime;
    public Transform car;
    public Transform scene1;

    bool isPoliceCarMoving;
    public GameObject policePursue;
    public float policePursueSpeed;
    public Transform block;
    public GameObject ObjectiveUI;
    public Transform Interceptor;
    bool isPCControllers;
    public GameObject RccCamera;
    public GameObject RccConvas; 

    public GameObject carDirectionalLight;


    void Start () {

        isPCControllers = oGangstar.GetComponent<Player>().isPCControllers;
        

        scene1.LookAt(car);
        scene1.gameObject.SetActive(true);
        oGangstar.SetActive(false);
        oUI.SetActive(false);
        oKidnaped.SetActive(false);
        StartCoroutine(stopTime());

        if (ChangeToCar.GetComponent<ChangeToCar>().isCar)
        {
            carDirectionalLight.SetActive(true);
        }
    }


    void Update() {
        // Translate is not scaled by Time.deltaTime, so speed is a distance per frame and the
        // actors move faster at higher frame rates.
        gangstar.Translate(0, 0, speed,Space.World);
        kidnaped.Translate(0, 0, speed,Space.World);

        if(isPoliceCarMoving)
        {
            // isPoliceCarMoving is set only by stopTime, so the police car holds still until two
            // seconds after the first CutSceneTime.
            policeCar.Translate(0, 0, policePursueSpeed,Space.World);
        }
    }
    
	public void Enable()
    {
    }

    IEnumerator stopTime()
    {
        RccCamera.SetActive(false);
        // The whole sequence lasts twice CutSceneTime plus two seconds; with CutSceneTime at 5 the
        // handover happens at 12 s.
        yield return new WaitForSeconds(CutSceneTime);
        scene1.gameObject.SetActive(false);
        policeCar.gameObject.SetActive(true);
        yield return new WaitForSeconds(1.0f);
        policeCarCam.SetActive(true);
        yield return new WaitForSeconds(1.0f);
        isPoliceCarMoving = true;
        policeSiren.SetActive(true);
        Interceptor.GetComponent<Traffic>().enabled = true;
        yield return new WaitForSeconds(CutSceneTime);

        if (ChangeToCar.GetComponent<ChangeToCar>().isCar)
        {

            ChangeToCar.GetComponent<ChangeToCar>().useCar();
        }
        
        car.GetComponent<RCCCarControllerV2>().enabled = true;
        carDirectionalLight.SetActive(false);

        oUI.SetActive(true);
        ObjectiveUI.SetActive(false);
        policePursue.SetActive(true);
        // Deactivating this object also stops Update moving the actors and the police car; the
        // lines below still run because no yield comes before the coroutine ends.
        transform.gameObject.SetActive(false);
        block.GetComponent<Block>().IsInCarCheck();
        RccCamera.SetActive(true);
    }
}
