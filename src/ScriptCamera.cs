    /*
     * Moves the camera on each LateUpdate toward a fixed pose for the current zone mode, 3D or 2D
     * as given by StateCurrentZone.currentZoneIs3D, while following the players vertically. Start
     * caches the camera transform, the game state and a front camera. Reset must then run for each
     * level: it derives a level number from the state name, looks up the players and restores the
     * inspector position and rotation. LateUpdate moves x, z and the angles toward targets by a
     * fixed speed per second and eases y toward a height taken from the players. In levels 1 and 2
     * it also hides or shows the level's left-side decor meshes depending on the camera's x.
     */
    using UnityEngine;
    using System;



public class ScriptCamera : MonoBehaviour 
{
    /// <summary>
    /// Weight of the player's height in the target y and level-3 offsets, chosen in Reset from the
    /// two public per-level values.
    /// </summary>
    float coeffJukyPosY;

    public float coeffJukyPosYLvl1_2 = 0.2f;

    public float coeffJukyPosYLvl3 = 0.5f;

    public float speedMoveX=5;

    public float speedMoveZ=5;

    public float speedAngleX=5;

    public float speedAngleY=30;

    /// <summary>
    /// Records whether the left decor is visible, so re-enabling happens once when x drops below
    /// 9.5.
    /// </summary>
    bool SideBlockIsEnable = true;

    public Vector3 positionCamera;

    public Vector3 rotationCamera;

    /// <summary>
    /// Decor toggling is skipped until currentFrameToDecor, counted up in LateUpdate, reaches this
    /// many frames.
    /// </summary>
    private const int frameToComputeDecor = 60;

    GameObject player1;
    Player componentPlayer;
    Transform transformP1;
    Transform transformP2;
    GameObject player2;
    Transform transformCamera;
    Transform nodeTransformDecorRight;
    int currentFrameToDecor;

    StateGame _stateGame;

    Camera _scriptCameraFront;

    DataLevel refDataLevel;

    int nLevel;

	/// <summary>
	/// Reset relies on _stateGame and _scriptCameraFront cached here, so it must run after Start.
	/// </summary>
	void Start () 
    {       
            transformCamera = transform;        
            _stateGame = RefStateGame.Instance.getRefStateGame();
            _scriptCameraFront = GameObject.Find("GameObjectTransformCamera/Main Camera/CameraFront").GetComponent<Camera>();
            _scriptCameraFront.enabled = false;
           
	}
    public void Reset()
    {
        refDataLevel = null;
        // Detection du niveau et de l'état
        String name = _stateGame.getCurrentState();

        _scriptCameraFront.enabled = false;

        coeffJukyPosY = coeffJukyPosYLvl1_2;

        nLevel = 0;
        player1 = null;
        player2 = null;
        // The order of checks matters: a state name containing "1" or "0" gives level 1 even if it
        // also contains "3". A name with none of these digits gives level 0, which makes
        // LateUpdate do nothing.
        if (name.IndexOf("1", StringComparison.Ordinal) != -1 || name.IndexOf("0", StringComparison.Ordinal) != -1)
        { 
             nLevel = 1;
             
        }
        else if (name.IndexOf("2", StringComparison.Ordinal) != -1)
        {
            nLevel = 2;
          
        }
        else if (name.IndexOf("3", StringComparison.Ordinal) != -1)
        {
            nLevel = 3;
            coeffJukyPosY = coeffJukyPosYLvl3;
        }
        if (nLevel != 0)
        {
            // Player 1 is required whenever a level is detected, and player 2 is optional for
            // single-player scenes.
            player1 = GameObject.Find("player1/Player");
            componentPlayer = player1.GetComponent<Player>();
            transformP1 = player1.transform;
            player2 = GameObject.Find("player2/Player");
            if (player2 != null)
                transformP2 = player2.transform;

            
           
        }
        SideBlockIsEnable = true;

        transformCamera.localPosition = positionCamera;
        transformCamera.eulerAngles = rotationCamera;
    }

    /// <summary>
    /// Returns the larger absolute player height. With no second player it returns |y1|. Example:
    /// y1 = -2 and y2 = 1.5 give 2.
    /// </summary>
    private float calculateDeltaY()
    {
        float valPlayer1 = Math.Abs(transformP1.position.y);
        float valPlayer2 = 0;
        if (player2 != null)
            valPlayer2 = Math.Abs(transformP2.position.y);

        if (valPlayer1 > valPlayer2)
            return valPlayer1;
        else
            return valPlayer2;

    }

    void LateUpdate()
    {     


         if (nLevel == 0)
            return;
         // While player 1 is below y = -1, the camera stops moving.
         if (transformP1 != null)
         {
             if (transformP1.position.y < -1)
             {
                 return;
             }

         }

        // Levels 1 and 2 wait for the GameObjectLevel data before moving. Level 3 does not use it.
        if (refDataLevel == null && nLevel != 3)
        {
            
            GameObject gameObjLevel = GameObject.Find("GameObjectLevel");
            if (gameObjLevel)
            {
                refDataLevel = gameObjLevel.GetComponent<DataLevel>();
            }
            else
                return;
        }

        if(player1!=null)
        {
            Vector3 vecPosition = transformCamera.localPosition;
            
            float x = vecPosition.x;


            if (StateCurrentZone.currentZoneIs3D)
            {

                // In 3D
                float z = vecPosition.z;

                
                Vector3 vec = transformCamera.eulerAngles;
                float angleX = vec.x;
                float angleY = vec.y;

                // Steps x toward 0 by speedMoveX*deltaTime and snaps to 0 once within one step.
                // Example: speed 5 at 0.02 s gives a step of 0.1. A positive x steps three times
                // faster between 10 and 20 and seven times faster above 20, so x = 15 moves to
                // 14.7.
                if(x != 0)
                {
                    float coeff = speedMoveX * Time.deltaTime;
                    if (Math.Abs(x) < coeff)
                    {
                        x = 0;
                    }
                    else if (x < -coeff)
                    {
                        x = vecPosition.x + coeff;
                    }
                    else if (x > coeff)
                    {
                        if (x > 10 && x < 20)
                        {
                            coeff *= 3;
                        }
                        else if (x > 20)
                        {
                            coeff *= 7;
                        }
                        x = vecPosition.x - coeff;
                    }
                }

                // z steps toward -3.06 in the same way, without the speed-up.
                if(z != -3.06f)
                {
                    float coeff = speedMoveZ * Time.deltaTime;
                    if (Math.Abs(z - (-3.06f)) < coeff)
                    {
                        z = -3.06f;
                    }
                    else if (z < -3.06f-coeff)
                    {
                        z = vecPosition.z + coeff;
                    }
                    else if (z > -3.06f + coeff)
                    {
                        z = vecPosition.z - coeff;
                    }
                }

                if (angleX < 27.44f)
                {
                    float coeff = speedAngleX * Time.deltaTime;
                    angleX += coeff;
                    if (angleX > 27.44f)
                        angleX = 27.44f;

                }

                // eulerAngles reports yaw in 0..360. A yaw above 260 is raised toward 360 by
                // speedAngleY per second. Once it wraps past 360, Unity reports a small value and
                // the else branch snaps it to 0.
                if (angleY > 260f)
                {
                  
                    float coeff = speedAngleY * Time.deltaTime;
                    angleY += coeff;
                    if (angleY < 10f)
                        angleY = 0;
                    
                   
                }
                else
                    angleY = 0;

              




                if (nLevel != 3)
                {
                    float txtPos = transformP1.position.y;
                    if (!componentPlayer.getIsAlive() && player2 != null)
                    {
                        txtPos = transformP2.position.y;
                    }

                    // Eases y 5% per frame toward coeffJukyPosY*playerY + 8, following player 2
                    // once player 1 is dead. Example: coefficient 0.2, player at 10 and camera at
                    // 9 give a target of 10, so y becomes 9.05.
                    transformCamera.localPosition = new Vector3(x, vecPosition.y + 0.05f * ((coeffJukyPosY * txtPos + 8) - vecPosition.y), z);
                }
                else
                {

                    // Level 3 follows whichever player has the larger absolute height, and takes
                    // player 2 on a tie.
                    float yP1 = transformP1.position.y;
                    float deltaYPlayer2Player1 = 0;
                    float valPlayer1 = Math.Abs(yP1);
                    float valPlayer2 = 0;
                    if (player2 != null)
                    {
                      valPlayer2 = Math.Abs(transformP2.position.y);
                      if (valPlayer1 > valPlayer2)
                      {
                          deltaYPlayer2Player1 = valPlayer1;                     
                      }
                      else
                      {
                          deltaYPlayer2Player1 = valPlayer2;
                          yP1 = transformP2.position.y;  
                      }

                    }
                    else
                    {
                        deltaYPlayer2Player1 = valPlayer1;
                    }

                    // Pulls z back in proportion to that height, clamped to [-4.5, -3.06], and
                    // this replaces the stepped z computed above. Example: coefficient 0.5, height
                    // 10, camera y 8 and z -3.06 give -3.06 - 0.004*5 = -3.08.
                    float zComplementary = vecPosition.z - 0.004f * ((coeffJukyPosY * deltaYPlayer2Player1 + 8) - vecPosition.y);
                    if (zComplementary > -3.06)
                        zComplementary = -3.06f;
                    else if (zComplementary < -4.5f)
                        zComplementary = -4.5f;
                    transformCamera.localPosition = new Vector3(x, vecPosition.y + 0.05f * ((0.5f * yP1  + 8) - vecPosition.y), zComplementary);
                   
                }

                transformCamera.eulerAngles = new Vector3(angleX, angleY, 0);
                
                
             }
             else
             {
                 // In 2D

                 float z = vecPosition.z;

                Vector3 vec = transformCamera.eulerAngles;
                float angleX = vec.x;
                float angleY = vec.y;
                // A yaw near 0 is treated as 360, so it can decrease toward 270 instead of passing
                // through 0.
                if (angleY <= 1f)
                    angleY = 360;

                // In 2D, x steps toward 10 and z toward 6, the pitch decreases to 5 degrees and
                // the yaw to 270.
                if(x != 10)
                {
                    float coeff = speedMoveX * Time.deltaTime;
                    if (Math.Abs(x - (10f)) < coeff)
                    {
                        x = 10f;
                    }
                    else if (x < 10f - coeff)
                    {
                        x = vecPosition.x + coeff;
                    }
                    else if (x > 10f + coeff)
                    {
                        x = vecPosition.x - coeff;
                    }

                }

                if(z != 6)
                {
                    float coeff = speedMoveZ * Time.deltaTime;
                    if (Math.Abs(z - (6f)) < coeff)
                    {
                        z = 6f;
                    }
                    else if (z < 6f - coeff)
                    {
                        z = vecPosition.z + coeff;
                    }
                    else if (z > 6 + coeff)
                    {
                        z = vecPosition.z - coeff;
                    }

                }


                if (angleX > 5f)
                {
                    float coeff = speedAngleX * Time.deltaTime;
                    angleX -= coeff;
                    if (angleX < 5)
                        angleX = 5;
                }


                if (angleY > 270f)
                {
                    float coeff = speedAngleY * Time.deltaTime;
                    angleY -= coeff;
                    if (angleY < 270f)
                        angleY = 270f;
                }

                if (nLevel != 3)
                {
                    float txtPos = transformP1.position.y;
                    if (!componentPlayer.getIsAlive() && player2 != null)
                    {
                        txtPos = transformP2.position.y;
                    }
                    // Eases y 5% per frame toward 0.25*playerY + 10.
                    transformCamera.localPosition = new Vector3(x, vecPosition.y + 0.05f * ((0.25f * txtPos + 10f) - vecPosition.y), z);
                }
                else
                {
                    float deltaYPlayer1Player2 = calculateDeltaY();
                    float xFinal = x;


                    
                    // Pushes x forward by 2% of the weighted height while x is below 10 + 1.1
                    // times that height. Example: coefficient 0.5 and height 4 give a threshold of
                    // 12.2, so x = 10 becomes 10.04.
                    if (x < 10f + 1.1f * (coeffJukyPosY * deltaYPlayer1Player2) )
                    {
                        xFinal = x + 0.02f * (coeffJukyPosY * deltaYPlayer1Player2);
                    }
                    float txtPos = transformP1.position.y;
                    if (!componentPlayer.getIsAlive() && player2 != null)
                    {
                        txtPos = transformP2.position.y;
                    }

                    // In level 3 in 2D, y eases 90% of the gap per frame toward 0.25*playerY + 3.
                    transformCamera.localPosition = new Vector3(xFinal, vecPosition.y + 0.9f * ((0.25f * txtPos + 3f) - vecPosition.y), z);
                }
                transformCamera.eulerAngles = new Vector3(angleX, angleY, 0);
                
                
             }

             if (nLevel == 1 || nLevel == 2)
             {
                 // When the camera nears the 2D target x of 10, the renderers of every MeshFilter
                 // under each left decor object are turned off. They are turned back on once x is
                 // below 9.5.
                 if (refDataLevel != null && refDataLevel.decorSideLeft != null && currentFrameToDecor >= frameToComputeDecor)
                 {
                     int nSize = refDataLevel.decorSideLeft.Count;
                     if (x >= 9.5f)
                     {
                         SideBlockIsEnable = false;
                         for (int i = 0; i < nSize; i++)
                         {
                             GameObject obj = refDataLevel.decorSideLeft[i];
                             MeshFilter[] listMesh = obj.GetComponentsInChildren<MeshFilter>();
                             for (int j = 0; j < listMesh.Length; j++)
                             {

                                 listMesh[j].renderer.enabled = false;
                             }
                         }
                     }
                     else if(x < 9.5f && !SideBlockIsEnable)
                     {
                         SideBlockIsEnable = true;
                         for (int i = 0; i < nSize; i++)
                         {
                             GameObject obj = refDataLevel.decorSideLeft[i];
                             MeshFilter[] listMesh = obj.GetComponentsInChildren<MeshFilter>();
                             for (int j = 0; j < listMesh.Length; j++)
                             {
                                 listMesh[j].renderer.enabled = true;
                             }
                         }
                     }
                     currentFrameToDecor++;
                 }
                
             }
        }
        currentFrameToDecor++;
    }

    /// <summary>
    /// Reset also disables this front camera.
    /// </summary>
    public void displayJukyFront()
    {
        _scriptCameraFront.enabled = true;
    }

    public void stopDisplayJukyFront()
    {
        _scriptCameraFront.enabled = false;
    }

}
