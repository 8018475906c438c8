/*
 * Fades this renderer's material alpha: it fades in from Start until opaque, and once AlphaTimer
 * reaches AlphaTimerCHK it switches to fading out; AlphaStatus 1, 0 and -1 mean fade in, fade out
 * and stopped.
 */
using UnityEngine;

public class CreditAlphaChange : MonoBehaviour
{
	public float AlphaStatus;//-1 에선 멈추는기능
	public float ChangeTime;
	public float AlphaTimer, AlphaTimerCHK;
	public float AlphaAmount;
	private Material Mat;
	private void Start()
	{
		Mat = GetComponent<Renderer>().material;
		AlphaStatus = 1;
		AlphaAmount = GetComponent<Renderer>().material.color.a * 255;
	}

	private void Update()
	{
		AlphaTimer += Time.deltaTime;

		if (AlphaTimer >= AlphaTimerCHK)
		{
			AlphaStatus = 0;
			AlphaTimer += Time.deltaTime;
		}
		if (AlphaStatus != -1)
		{
			if (AlphaStatus == 1)
			{
				// Alpha moves by 255 / ChangeTime per second, so a full fade takes ChangeTime
				// seconds; with ChangeTime 2 that is 127.5 per second.
				AlphaAmount += (255 * (1 / ChangeTime) * Time.deltaTime);
				Mat.color = new Color(Mat.color.r, Mat.color.g, Mat.color.b, AlphaAmount / 255);

				if (AlphaAmount >= 255)
				{
					AlphaStatus = -1;
				}
			}
			else if (AlphaStatus == 0)
			{
				AlphaAmount -= (255 * (1 / ChangeTime) * Time.deltaTime);
				Mat.color = new Color(Mat.color.r, Mat.color.g, Mat.color.b, AlphaAmount / 255);

				if (AlphaAmount <= 0)
				{
					AlphaStatus = -1;
				}
			}
		}
	}
}
