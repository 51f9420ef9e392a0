/*
 * Moves the building along its local z axis by TerrainSpeed per second and, once past world z -100
 * while showing, posts one OnSpawnBuilding notification carrying IsRight.
 */
using UnityEngine;

public class BuildingMovement : MonoBehaviour {

	private const float DISTANCE_OUT_CAMERA = -100f;
	private Vector3 EndPoint;
	private bool isRight;
	public float TerrainSpeed = -10f;
	private BoolNotification boolMessage;

	public bool showing;


	void Start () {
		EndPoint = new Vector3 (0f, 0f, TerrainSpeed);
		boolMessage = new BoolNotification (NotificationType.OnSpawnBuilding, false);
	}
	
	void LateUpdate () {

		// Re-read each frame so TerrainSpeed changes apply at once.
		EndPoint.z = TerrainSpeed;

		transform.Translate (EndPoint*Time.deltaTime);

		if(transform.position.z <= DISTANCE_OUT_CAMERA && showing){
			sendNotificationToPool();
		}
	}

	private void sendNotificationToPool(){
		boolMessage.varBool = isRight;
		// Prevents reposting until showing is set true again.
		showing = false;
		NotificationCenter.defaultCenter.postNotification (boolMessage);
	}

	public bool IsRight{
		get{ 
			return isRight;
		}
		set{
			isRight = value;
		}
	}
}
