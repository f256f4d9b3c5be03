/*
 * Reports a mission failure to the Levels component on levels when an object tagged Car touches
 * this object, by collision or trigger.
 */
using UnityEngine;

public class Water : MonoBehaviour {

	public Transform levels;
    
  void OnCollisionEnter(Collision collision){
       print(collision.collider.tag);
       if(  collision.collider.tag =="Car"){
       	levels.GetComponent<Levels> ().MissionfailedOfWatar ();
       }
   }
   
     /// <summary>
     /// The trigger path covers setups where this collider is a trigger rather than a solid
     /// surface.
     /// </summary>
     void OnTriggerEnter (Collider other) {
     	
        if(other.tag=="Car"){
          levels.GetComponent<Levels> ().MissionfailedOfWatar ();
        }
            
        
     }
}
