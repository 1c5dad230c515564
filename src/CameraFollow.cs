/*
 * Keeps an orthographic camera framing every player. Each LateUpdate, while allowFollow is set, it
 * builds a box around the hip positions padded by 6 units, centres on it and smoothly damps
 * position and size toward it.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using System;

public class CameraFollow : MonoBehaviour
{
	Camera mainCam;
    List<Stickman> listPlayers{
        get{
            return GameplayController.instance.players;
        }
    }

	void Awake()
    {
		mainCam = GetComponent<Camera>();
	}

    /// <summary>
    /// Smooth time is multiplied by Time.timeScale, so the camera catches up faster in slow motion.
    /// </summary>
    float CameraSmoothTime = .1f;	// Time it takes for camera to catch up
    float sizeVelocity=0;
    Vector3 velocity = Vector3.zero;


    public bool allowFollow;
    void LateUpdate()
    {
        if(!allowFollow){
            return;
        }

        UpdateCamera();
    }

    void UpdateCamera()
    {
        float CameraBorderSize = 6f;

        // With no players the camera stays where it is.
        if(listPlayers.Count < 1){
            return;
        }
        float playersMinX = listPlayers.Min(s=> s.hip.transform.position.x) - CameraBorderSize;
        float playersMaxX = listPlayers.Max(s=> s.hip.transform.position.x) + CameraBorderSize;
        float playersMaxY = listPlayers.Max(s=> s.hip.transform.position.y) + CameraBorderSize;
        float playersMinY = listPlayers.Min(s=> s.hip.transform.position.y) - CameraBorderSize;
        
        float visibleX = playersMaxX - playersMinX;
        float visibleY = playersMaxY - playersMinY;

        Vector3 targetPosition = new Vector3((playersMinX + playersMaxX) * .5f, (playersMaxY + playersMinY) * .5f, -10);


        // Size is 0.42 times either the wider span times 0.85 or the taller span times 1.5,
        // floored at 15; e.g. spans of 40 by 20 give 0.42 × 34 = 14.28, raised to 15.
        float targetSize =  0.42f * (visibleX > visibleY ? visibleX * .85f : visibleY* 1.5f);
        
        if(targetSize<15){
            targetSize = 15;
        }

        mainCam.orthographicSize = Mathf.SmoothDamp(
            mainCam.orthographicSize,
            targetSize,
            ref sizeVelocity, CameraSmoothTime * Time.timeScale, 600f);

        mainCam.transform.position = Vector3.SmoothDamp(mainCam.transform.position, targetPosition, ref velocity, CameraSmoothTime* Time.timeScale, 300f);
    }

    public void ResetCamera()
    {
        mainCam.orthographicSize = 40;
        mainCam.transform.position = Vector3.zero;
    }
}
