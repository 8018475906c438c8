/*
 * Shows three warp markers (a waiting marker, a coordinate-input marker and an arrival marker)
 * that are found by child name under one root, and moves the object that carries them to the
 * chosen point. WarpReadyControl has to run before WarpStartControl, because WarpStartControl
 * reuses the waiting marker's parent as the object to move. WarpStartControl sets SelectWarpPoint
 * and records Time.time. Update calls WarpPlayingControl every frame, and that method does the
 * move on a later frame. WarpFalseControl shows the input marker but does not set SelectWarpPoint,
 * so no move follows.
 */
using UnityEngine;

public class InShip_WarpOBJ : MonoBehaviour {

	public WarpEFFs _WarpEFFs;

	void Start () {
	
	}

	void Update () {

		_WarpEFFs.WarpPlayingControl ();
	}

	[System.Serializable]
	public class WarpEFFs{
		public Transform RootOBJ;
		public Transform WarpCordinateInputWait;
		public Transform WarpCordinateInput;
		public Transform WarpArrive;

		public bool SelectWarpPoint;
		public float LocalTime;

		public WarpEFFs(Transform rootOBJ){
			RootOBJ = rootOBJ;
			// A child whose name matches none of the three cases is skipped. A marker whose name
			// is not found keeps a null field, and every control method below uses all three
			// fields.
			for(int i=0;i<rootOBJ.childCount;i++){
				switch(rootOBJ.GetChild(i).name){
				case "03_Skan_WarpCordinateInputWait" : WarpCordinateInputWait = rootOBJ.GetChild(i); break;
				case "03_Skan_WarpCordinateInput" : WarpCordinateInput = rootOBJ.GetChild(i); break;
				case "03_Skan_WarpArrive" : WarpArrive = rootOBJ.GetChild(i); break;
				}
			}
			SelectWarpPoint = false;
		}

		public void WarpReadyControl(Transform Had_Control){
			// 스크립트가 하나씩 게임오브젝트에 있어야함
			WarpCordinateInputWait.parent = Had_Control;
			WarpCordinateInputWait.position = Had_Control.position;
			WarpCordinateInputWait.rotation = Had_Control.rotation;
			
			WarpCordinateInputWait.gameObject.SetActive(true);
			WarpCordinateInputWait.GetChild (0).GetComponent<ParticleSystem> ().Play ();
			WarpCordinateInputWait.GetChild (1).GetComponent<ParticleSystem> ().Play ();
			
			WarpCordinateInput.gameObject.SetActive(false);
			WarpArrive.gameObject.SetActive(false);
		}

		public void WarpStartControl(InShip_Status target, Vector3 targetPos){
			// 스크립트가 하나씩 게임오브젝트에 있어야함
			
			// 인식한 레이 위치로 이펙트 백업

			Transform stackInputControlWait = WarpCordinateInputWait.parent;

			WarpCordinateInputWait.gameObject.SetActive(false);
			
			WarpCordinateInput.gameObject.SetActive(true);
			// The input marker takes the waiting marker's parent, so that parent becomes the
			// carrier that WarpPlayingControl later moves.
			WarpCordinateInput.parent = stackInputControlWait;
			WarpCordinateInput.position = stackInputControlWait.position;
			WarpCordinateInput.rotation = stackInputControlWait.rotation;
			WarpCordinateInput.GetChild (0).GetComponent<ParticleSystem> ().Play ();
			WarpCordinateInput.GetChild (1).GetComponent<ParticleSystem> ().Play ();
			
			if(target != null){
				// With a target, the point is pulled onto the line from the target's center toward
				// the picked point, at max_Volume distance. For example, a target at (0,0,0), a
				// pick at (10,0,0) and max_Volume 3 give (3,0,0).
				targetPos = target.transform.position + (targetPos-target.transform.position).normalized * target.max_Volume;
			}
			
			SelectWarpPoint = true;
			// WarpPlayingControl requires LocalTime < Time.time, so the jump waits at least until
			// a frame whose time is later than this one.
			LocalTime = Time.time;
			RootOBJ.position = targetPos;
			// 도착지 이펙트 셋팅
			WarpArrive.gameObject.SetActive(true);
			
			// The arrival marker goes under the carrier's own parent, so it stays at targetPos
			// while the carrier is still at the departure point.
			WarpArrive.parent = stackInputControlWait.parent;
			WarpArrive.position = targetPos;
			WarpArrive.rotation = stackInputControlWait.rotation;
			
			WarpArrive.GetChild(0).GetComponent<ParticleSystem>().Play();
			WarpArrive.GetChild(1).GetComponent<ParticleSystem>().Play();
		}

		public void WarpPlayingControl(){
			// WarpCordinateInput의 Parent가 Warp플레이 전용 루트로 셋팅되어 있으면 플레이
			if (SelectWarpPoint && LocalTime < Time.time) { 
				SelectWarpPoint = false;
				Transform moveStack = WarpCordinateInput.parent;
				// The input marker moves up one level before the carrier moves, so it stays at the
				// departure point. Then the carrier and RootOBJ jump to the arrival marker, and
				// the arrival marker is put back under the carrier so it follows it from then on.
				WarpCordinateInput.parent = WarpCordinateInput.parent.parent;
				moveStack.position = WarpArrive.position;
				RootOBJ.position = moveStack.position;
				WarpArrive.parent  = moveStack;
			}
		}

		public void WarpFalseControl(Transform Had_Control){
			WarpCordinateInputWait.gameObject.SetActive(false);
			
			WarpCordinateInput.gameObject.SetActive(true);
			WarpCordinateInput.parent = Had_Control;
			WarpCordinateInput.position = Had_Control.position;
			WarpCordinateInput.rotation = Had_Control.rotation;
			WarpCordinateInput.GetChild (0).GetComponent<ParticleSystem> ().Play ();
			WarpCordinateInput.GetChild (1).GetComponent<ParticleSystem> ().Play ();
			
			WarpArrive.gameObject.SetActive(false);
		}

	}
}
