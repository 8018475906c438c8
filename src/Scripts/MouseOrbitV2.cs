using UnityEngine;

/// <summary>
/// 우주 전투 카메라 (레벨 매니저 오브젝트에 붙는다).
/// 평면 위의 중심점(slideX, 0, slideY) 을 rotY(상하), rotX(좌우) 각도와 distance 거리에서 바라본다.
/// useAnchor 면 중심점이 anchorTarget 을 따라가고, 도착하면 IsAnchorSlideEnd = true.
/// 입력 : Fire1 드래그 = 중심 이동(회전 모드에서는 회전), 휠 = 줌. 각 잠금(inputLock, slideLock, zoomLock)과 uiCheck 로 막는다.
/// </summary>
public class MouseOrbitV2 : MonoBehaviour
{
	public Transform anchorTarget;
	public bool useAnchor = false;
	public bool IsAnchorSlideEnd = false;

	public bool uiCheck = false;		// UI 조작 중
	public bool inputLock = false;		// 모든 입력 잠금
	public bool slideLock = false;		// 이동 잠금
	public bool zoomLock = false;		// 줌 잠금

	public bool isSlide = true;			// 부드러운 이동
	public bool EnforcementRotate = true;	// 각도 고정 (false 면 드래그로 회전)

	public float distance = 170.0f;
	public float minDistance = 35.0f;
	public float maxDistance = 400.0f;
	public float baseDistance = 170.0f;	// distanceScale 1 의 거리
	public float distanceScale = 1.0f;	// 현재 거리 / baseDistance (선택 범위 보정)

	public float warSpace = 1000.0f;		// 전장 범위 (중심점 제한)

	public float rotX = 0.0f;
	public float rotY = 70.0f;
	public float slideX = 0.0f;
	public float slideY = 0.0f;

	public float slideSpeed = 1.0f;
	public float rotSpeed = 5.0f;
	public float zoomSpeed = 100.0f;
	public float smoothSpeed = 5.0f;

	private Vector3 center = Vector3.zero;
	private float nowDistance;
	private Quaternion nowRotation;

	void Start ()
	{
		center = new Vector3(slideX, 0, slideY);
		nowDistance = distance;
		nowRotation = Quaternion.Euler(rotY, rotX, 0);
	}

	void LateUpdate ()
	{
		// 입력
		if(!inputLock && !uiCheck)
		{
			if(!zoomLock)
			{
				distance -= Input.GetAxis("Mouse ScrollWheel") * zoomSpeed;
			}

			if(Input.GetButton("Fire1"))
			{
				if(!EnforcementRotate)
				{
					rotX += Input.GetAxis("Mouse X") * rotSpeed;
					rotY -= Input.GetAxis("Mouse Y") * rotSpeed;
				}
				else if(!slideLock && !useAnchor)
				{
					float slideConst = slideSpeed * distanceScale;
					Vector3 right = Quaternion.Euler(0, rotX, 0) * Vector3.right;
					Vector3 forward = Quaternion.Euler(0, rotX, 0) * Vector3.forward;
					Vector3 move = -(right * Input.GetAxis("Mouse X") + forward * Input.GetAxis("Mouse Y")) * slideConst;
					slideX += move.x;
					slideY += move.z;
				}
			}
		}

		rotY = Mathf.Clamp(rotY, -89, 90);
		distance = Mathf.Clamp(distance, minDistance, maxDistance);

		// 앵커
		if(useAnchor && anchorTarget != null)
		{
			slideX = anchorTarget.position.x;
			slideY = anchorTarget.position.z;
		}
		slideX = Mathf.Clamp(slideX, -warSpace, warSpace);
		slideY = Mathf.Clamp(slideY, -warSpace, warSpace);

		// 카메라 위치
		Vector3 targetCenter = new Vector3(slideX, 0, slideY);
		Quaternion targetRotation = Quaternion.Euler(rotY, rotX, 0);
		if(isSlide)
		{
			float t = Mathf.Clamp(Time.deltaTime * smoothSpeed, 0, 1);
			center = Vector3.Lerp(center, targetCenter, t);
			nowDistance = Mathf.Lerp(nowDistance, distance, t);
			nowRotation = Quaternion.Slerp(nowRotation, targetRotation, t);
		}
		else
		{
			center = targetCenter;
			nowDistance = distance;
			nowRotation = targetRotation;
		}

		if(useAnchor)
		{
			if(!IsAnchorSlideEnd && (center - targetCenter).magnitude < 1.0f)
			{
				IsAnchorSlideEnd = true;
			}
		}

		distanceScale = nowDistance / baseDistance;

		transform.rotation = nowRotation;
		transform.position = center + nowRotation * new Vector3(0, 0, -nowDistance);
	}
}
