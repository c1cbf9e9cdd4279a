/*
 * Builds and scrolls the level as a chain of cylinder pieces along +z. Each piece is 100 units
 * long and is surrounded by rings of emissive lamp cubes and rows of roadblocks and powerups. init
 * creates four pieces. Once the player is 20 units past the end of the first piece, Update appends
 * a new one and destroys the first, so index 0 is always the current piece. A running count of
 * created pieces sets the difficulty from 1 to 5 and ends the game once it passes 30. Horizontal
 * input spins every piece about its axis, carrying its obstacles with it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class racetrack_generator : MonoBehaviour {


	// Initialization Constants
	public static readonly Vector3 racetrackScale = new Vector3(5, 50, 5);
    public Shader outlineShader;
    public Material lightMaterial;
    /// <summary>
    /// Guards init against running twice, since it is called from Awake and from
    /// PlayerLocomotion.init.
    /// </summary>
    bool initialized;
    bool won;

	// Initialization Variables
	private int numCylindersCreatedThusFar;

    // Score keeping and level up variables
    private const int NumCylindersNeededToBeMadeToWin = 30;
    /// <summary>
    /// Keeps every obstacle and powerup created so far. Entries whose piece has been destroyed
    /// compare equal to null, and setAllObstacleColors skips them.
    /// </summary>
    List<GameObject> obstacles;
	List<RacetrackPiece> racetrackPieces;
	PlayerLocomotion playerScript;
	UI_Scripting uiInteractions;
	Rigidbody rb;

	// Constant Variables
	Color[] baseColorsForRandomGeneration = {Color.blue, Color.cyan, Color.green, Color.magenta, Color.red, Color.white, Color.yellow};


    //---
    // External Functions
    //---


    // Initialization
    void Awake()
    {
        init();
    }

    public void init()
    {
        if (!initialized)
        {
            initialized = true;
            numCylindersCreatedThusFar = 0;
            obstacles = new List<GameObject>();
            racetrackPieces = new List<RacetrackPiece>();
            // Needs an object tagged "Player" with a PlayerLocomotion. Obstacle creation uses
            // playerScript, so it is looked up before any piece is built.
            playerScript = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerLocomotion>();

            // Initialize racetrack with 4 pieces
            createNextRaceTrackPortion();
            // The first piece gets no obstacles, because createNextRaceTrackPortion only adds them
            // once more than one piece exists. The player therefore starts on a clear stretch.
            createNextRaceTrackPortion();
            createNextRaceTrackPortion();
            createNextRaceTrackPortion();
            setAllObstacleColors();

            // Calls the player's init after the track exists. If the player initialized first,
            // this call returns at once.
            playerScript.init();
            uiInteractions = GameObject.Find("UI_Interactions").GetComponent<UI_Scripting>();
        }
    }

	public List<GameObject> getObstacles(){
		return obstacles;
	}

	public GameObject getCurrRacetrack(){
		// Relies on the list never being empty, which holds because a new piece is added before
		// the old one is removed.
		return racetrackPieces[0].cylinder;
	}

	void createNextRaceTrackPortion()
	{
        
		Vector3 startPosition;
		if (racetrackPieces.Count == 0) {
			startPosition = new Vector3 (0, 0, racetrackScale.y);
		} else {
			GameObject lastRacetrack = racetrackPieces [racetrackPieces.Count - 1].cylinder;
			// A unit cylinder primitive is 2 high, so a local y scale of 50 makes each piece 100
			// long. Pieces are centered at z=50, 150, 250, and so on.
			startPosition = lastRacetrack.transform.position + new Vector3 (0, 0, lastRacetrack.transform.localScale.y) * 2;
		}

		GameObject cylinderRacetrack = GameObject.CreatePrimitive(PrimitiveType.Cylinder);
		cylinderRacetrack.transform.localScale = racetrackScale;
		// Turning 90 degrees about x lays the cylinder's height along world z, so its local y axis
		// becomes the track axis that rotateRacetracks spins around.
		cylinderRacetrack.transform.rotation = Quaternion.Euler(90, 0, 0);
		cylinderRacetrack.transform.position = startPosition;
		cylinderRacetrack.transform.parent = transform;
        // The track surface skips the outline shader that obstacles use.
        setColor(cylinderRacetrack, Color.gray, false);

		GameObject cylinderParentOfAllMyWalls = generateNeonWalls (cylinderRacetrack);
        RacetrackPiece newPiece = new RacetrackPiece(cylinderRacetrack, cylinderParentOfAllMyWalls);
        racetrackPieces.Add(newPiece);
        numCylindersCreatedThusFar++;
        if (racetrackPieces.Count > 1)
        {
            generateObjectsToDodge(cylinderRacetrack);
        }
	}

	GameObject generateNeonWalls(GameObject racetrackPiece)
	{
        // Generate surrounding emissive boxes
        GameObject parentOfEverything = new GameObject(); parentOfEverything.name = "Cylindical Racetrack Walls";
        GameObject leftWall = new GameObject(); leftWall.name = "Left Walls";
        GameObject rightWall = new GameObject(); rightWall.name = "Right Walls";
        GameObject topWall = new GameObject(); topWall.name = "Top Walls";
        GameObject botWall = new GameObject(); botWall.name = "Bottom Walls";
        GameObject lights = new GameObject(); lights.name = "Wall Lights";
        
        parentOfEverything.transform.parent = transform;
		// The left group is parented first so it becomes child 0, which getCurrWallEmissiveColor
		// depends on.
		leftWall.transform.parent = parentOfEverything.transform;
		rightWall.transform.parent = parentOfEverything.transform;
		topWall.transform.parent = parentOfEverything.transform;
		botWall.transform.parent = parentOfEverything.transform;
        lights.transform.parent = parentOfEverything.transform;

		// With radius 2.5 this is 25, so the lamps form a square tunnel 25 wide around the axis at
		// x=0, y=0.
		float wallThickness = getWallWidth();

		float totalLengthOfCurve = racetrackScale.y * 2;
		float distBetweenLamps = totalLengthOfCurve / 10;
		// Steps 0, 10, …, 90, placing ten lamps per side along the piece's 100 units. All four
		// lamps at one step share a random color.
		for (float dist = 0; dist < totalLengthOfCurve; dist += distBetweenLamps) {

            GameObject lampBot = GameObject.CreatePrimitive(PrimitiveType.Cube);
            GameObject lampTop = GameObject.CreatePrimitive(PrimitiveType.Cube);
            GameObject lampLeft = GameObject.CreatePrimitive(PrimitiveType.Cube);
            GameObject lampRight = GameObject.CreatePrimitive(PrimitiveType.Cube);

            //https://docs.unity3d.com/Manual/GIIntensity.html
            //https://docs.unity3d.com/ScriptReference/MaterialGlobalIlluminationFlags.html

            lampBot.transform.localScale = new Vector3(wallThickness, 1, distBetweenLamps);
            lampTop.transform.localScale = new Vector3(wallThickness, 1, distBetweenLamps);
            lampLeft.transform.localScale = new Vector3(1, wallThickness, distBetweenLamps);
            lampRight.transform.localScale = new Vector3(1, wallThickness, distBetweenLamps);

            lampBot.transform.position = new Vector3(0, -wallThickness / 2, -totalLengthOfCurve / 2 + racetrackPiece.transform.position.z + dist);
            lampTop.transform.position = new Vector3(0, wallThickness / 2, -totalLengthOfCurve / 2 + racetrackPiece.transform.position.z + dist);
            lampLeft.transform.position = new Vector3(-wallThickness / 2, 0, -totalLengthOfCurve / 2 + racetrackPiece.transform.position.z + dist);
            lampRight.transform.position = new Vector3(wallThickness / 2, 0, -totalLengthOfCurve / 2 + racetrackPiece.transform.position.z + dist);

            Color randomColor = getRandColor();
            setEmissiveColor(lampBot, randomColor);
            setEmissiveColor(lampTop, randomColor);
            setEmissiveColor(lampLeft, randomColor);
            setEmissiveColor(lampRight, randomColor);

            // The walls are parented to the generator rather than to the cylinder, so they do not
            // turn when the track rotates.
            lampBot.transform.parent = botWall.transform;
            lampTop.transform.parent = topWall.transform;
            lampLeft.transform.parent = leftWall.transform;
            lampRight.transform.parent = rightWall.transform;
        }

        return parentOfEverything;
    }

	public float getWallWidth()
	{
		return TrackRadius() * 10;
	}

    public Color getCurrWallEmissiveColor()
    {
        // get lamps from left wall
        Transform highestParent = racetrackPieces[0].surroundingWalls.transform;
        Transform leftWalls = highestParent.transform.GetChild(0);
        // Each lamp's z scale equals the lamp spacing, 10 units.
        float wallLampThickness = leftWalls.transform.GetChild(0).transform.localScale.z;

        // get the player's position slightly ahead
        Vector3 posNow = playerScript.getPlayerPos();
        posNow.z += wallLampThickness * 0.75f;

        float racetrackLength = racetrackPieces[0].cylinder.transform.lossyScale.y;
        // With lossyScale.y of 50 and a piece centered at z=150, the first lamp sits at z=100.
        float currFirstLampPosZ = -racetrackLength + racetrackPieces[0].cylinder.transform.position.z;

        float lampFirstLampPosZ = currFirstLampPosZ;

        // Looks 7.5 units ahead of the player. Once that point is past the end of the first piece,
        // the lookup switches to the second piece.
        if (posNow.z > racetrackLength * 2 + currFirstLampPosZ)
        {
            lampFirstLampPosZ = -racetrackLength + racetrackPieces[1].cylinder.transform.position.z;
            highestParent = racetrackPieces[1].surroundingWalls.transform;
            leftWalls = highestParent.transform.GetChild(0);
        }



        float distPastFirstLamp = posNow.z - lampFirstLampPosZ;
        // For example, a look-ahead point at z=137.5 on the piece above is 37.5 past the first
        // lamp, which selects lamp index 3.
        int currLampNum = (int)(distPastFirstLamp / wallLampThickness);
        Transform currLamp = leftWalls.transform.GetChild(currLampNum);
        Renderer rootLampRender = currLamp.GetComponent<Renderer>();
        return rootLampRender.material.GetColor("_EmissionColor");
    }





    //---
    // Racetrack Edge and Positional Determination Functions
    //---

    void Update(){
	
		generateNextRacetrackPiece ();
	}

	public void rotateRacetracks(float amt)
	{
		foreach (RacetrackPiece x in racetrackPieces) {
			// Rotating about local y spins each piece around the world z axis. Obstacles and
			// powerups are children of the cylinder, so they turn with it.
			x.cylinder.transform.Rotate (0, amt, 0);
		}
	}

	void generateNextRacetrackPiece()
	{
        // The count exceeds 30 only after the 31st piece is built, and from then on no more pieces
        // are created.
        if (numCylindersCreatedThusFar > NumCylindersNeededToBeMadeToWin)
        {
            // Update keeps running once time has stopped, so only the first call counts the win.
            if (!won)
                wonGame();
        }
        else
        {
            // Difficulty is read before and after a possible new piece, so LevelUp fires only on
            // the frame the count crosses a threshold. For example, building the 9th piece raises
            // the difficulty from 1 to 2.
            int difficulty = getDifficulty();
            if (playerScript.getPlayerPos().z > (racetrackPieces[0].cylinder.transform.position.z + racetrackScale.y + 20))
            {
                createNextRaceTrackPortion();
                // The struct copy from the list still holds references to the cylinder and walls,
                // so destroying them through it removes the real objects.
                racetrackPieces[0].cleanUpObjects();
                racetrackPieces.RemoveAt(0);
            }

            int newDifficulty = getDifficulty();
            if (newDifficulty > difficulty)
            {
                uiInteractions.LevelUp(newDifficulty);
            }
        }
    }

    void wonGame()
    {
        won = true;
        Time.timeScale = 0;
        uiInteractions.showGameWonScreen();
    }

	void generateObjectsToDodge(GameObject racetrackPiece)
    {
        Vector3 lowerLocation = racetrackPiece.transform.position - new Vector3(0, 0, racetrackPiece.transform.lossyScale.y);
        Vector3 higherLocation = racetrackPiece.transform.position + new Vector3(0, 0, racetrackPiece.transform.lossyScale.y);
        Vector3 currPos = lowerLocation;
        // Each creator returns the z where the next item may start, so items are laid end to end
        // from one end of the piece to the other.
        while (currPos.z < higherLocation.z)
        {
            currPos.z = CreateRandomDodgeItem(currPos, racetrackPiece); 
        }
    }

    float CreateRandomDodgeItem(Vector3 currPos, GameObject racetrackPiece)
    {
        float result;

        int randPercent = UnityEngine.Random.Range(0, 100);
        // Range(0, 100) yields 0 to 99: 51% skinny roadblocks, 40% fat ones and 9% powerup rings.
        if (randPercent <= 50)
        {
            result = CreateSkinnyRoadblock(currPos, racetrackPiece);
        }else if (randPercent <= 90)
        {
            result = CreateFatRoadblock(currPos, racetrackPiece);
        } else
        {
            result = CreatePowerup(currPos, racetrackPiece);
        }

        return result;
    }

    float CreatePowerup(Vector3 startPos, GameObject racetrackPiece)
    {
        float zOffset = 2f;
        GameObject[] powerupBalls = {
            SpeedPowerup.createPowerUp(playerScript),
            SpeedPowerup.createPowerUp(playerScript),
            SpeedPowerup.createPowerUp(playerScript),
            SpeedPowerup.createPowerUp(playerScript)
        };

        Vector3 centerPos = new Vector3(racetrackPiece.transform.position.x, racetrackPiece.transform.position.y, startPos.z + zOffset + powerupBalls[0].transform.localScale.z);


        // The four balls sit 2.7 units from the axis, just outside the 2.5 surface, at right,
        // left, top and bottom.
        powerupBalls[0].transform.position = centerPos + new Vector3(1, 0, 0) * (0.2f + TrackRadius());
        powerupBalls[1].transform.position = centerPos + new Vector3(-1, 0, 0) * (0.2f + TrackRadius());
        powerupBalls[2].transform.position = centerPos + new Vector3(0, 1, 0) * (0.2f + TrackRadius());
        powerupBalls[3].transform.position = centerPos + new Vector3(0, -1, 0) * (0.2f + TrackRadius());

        foreach (GameObject ball in powerupBalls)
        {
            ball.transform.parent = racetrackPiece.transform;
            obstacles.Add(ball);
            // The shared "obstacle" name matters only for collision checks. The balls are
            // triggers, and the color update skips them because they carry SpeedPowerup.
            ball.name = "obstacle";
        }

        // This reserves the ball's depth plus a 2-unit gap on each side, for example startPos.z +
        // 4.4 in total.
        return startPos.z + zOffset + powerupBalls[0].transform.localScale.z + zOffset;
    }


    public Vector3 trackEdgeLocationAtPoint(Vector3 PlayerPos)
    {
        // Assume player is on top cylinder

        Vector3 acc = Vector3.Normalize(TrackMidpointToPos(PlayerPos)) * TrackRadius();
        // The point where the ray from the axis through PlayerPos meets the cylinder surface.
        Vector3 result = TrackMidpoint(PlayerPos) + acc;
        Debug.DrawLine(TrackMidpoint(PlayerPos), result, Color.blue);
        return result;
    }

    public float TrackRadius()
    {
        return (racetrackScale.x / 2);
    }

    public Vector3 TrackMidpointToPos(Vector3 pos)
    {
        return Vector3.Normalize(pos - TrackMidpoint(pos));
    }


    public Vector3 TrackMidpoint(Vector3 pos)
    {
        // Unity's overloaded == treats a destroyed object as null, so the origin is returned in
        // that case.
        if (getCurrRacetrack() == null)
        {
            return new Vector3(0, 0, 0);
        }
        return new Vector3(getCurrRacetrack().transform.position.x, getCurrRacetrack().transform.position.y, pos.z);
    }

    public Vector3 PerpendicularVectorToTrack(Vector3 pos)
    {
        return TrackMidpointToPos(pos);
    }

    public Vector3 ParallelVectorToTrack(Vector3 pos)
    {
        // Constant, because pieces are laid straight along z and only spin about that axis.
        return new Vector3(0, 0, 1);
    }








    //---
    // Obect Generation Functions
    //---

    float CreateRoadBlock(Vector3 startPos, Vector3 size, GameObject racetrackPiece)
    {
        GameObject obstacle = GameObject.CreatePrimitive(PrimitiveType.Cube);
        obstacles.Add(obstacle);
        obstacle.name = "obstacle";
        setColor(obstacle, Color.gray);
        changeObstacleColorBasedUponPlayerHealth(obstacle);
        obstacle.transform.localScale = size;
        // A random turn about z places the blocked strip at a random angle around the track.
        obstacle.transform.rotation = Quaternion.Euler(0, 0, UnityEngine.Random.Range(0, 360));
        float zOffset = staticObstacleZBuffer();
        // The cube keeps the piece's axis x and y, so with a y size of 10 to 20 it crosses the
        // whole 5-wide cylinder and juts out on both sides.
        obstacle.transform.position = startPos + new Vector3(0, 0, zOffset);
        obstacle.transform.parent = racetrackPiece.transform;
        // Rotation is rolled first, and movement only when rotation is not chosen. At difficulty 3
        // that gives 45% rotating and about 14% moving.
        if (MakeObstacleRotating())
        {
            obstacle.AddComponent<RotatingObstacle>();
        }
        else if (MakeObstacleMoving())
        {
            obstacle.AddComponent<MovingObstacle>();
        }
        // Returns the z just past this block plus its leading gap, which is where the next item
        // starts.
        return startPos.z + size.z + zOffset;
    }

    bool MakeObstacleMoving()
    {
        int randNum = UnityEngine.Random.Range(0, 100);
        switch (getDifficulty())
        {
            case 1:
                return false;
            case 2:
                return (randNum < 15);
            case 3:
                return (randNum < 25);
            case 4:
                return (randNum < 35);
            default:
                return (randNum < 40);
        }
    }

    bool MakeObstacleRotating()
    {
        int randNum = UnityEngine.Random.Range(0, 100);
        switch (getDifficulty())
        {
            case 1:
                return (randNum < 10);
            case 2:
                return (randNum < 25);
            case 3:
                return (randNum < 45);
            case 4:
                return (randNum < 60);
            default:
                return (randNum < 75);
        }
    }

    float CreateSkinnyRoadblock(Vector3 startPos, GameObject racetrackPiece)
    {
        // Integer Range excludes its upper bound, so this yields 2 each time.
        int roadblockCount = UnityEngine.Random.Range(2, 3);
        for (int i = 0; i < roadblockCount; i++)
        {
            float thickness = UnityEngine.Random.Range(1.5f, 2.8f);
            int width = (int) UnityEngine.Random.Range(racetrackScale.x * 2, racetrackScale.x * 4);
            Vector3 size = new Vector3(thickness, width, 2);
            startPos.z = CreateRoadBlock(startPos, size, racetrackPiece);
        }

        return startPos.z;
    }

    float CreateFatRoadblock(Vector3 startPos, GameObject racetrackPiece)
    {
        // Thickness is 2 to 4.4 units and depth 0.8 to 1.1, making these blocks wider across the
        // track but thinner along z than skinny ones.
        float thickness = UnityEngine.Random.Range(racetrackScale.x * 0.4f, racetrackScale.x * 0.88f);
        int width = (int)UnityEngine.Random.Range(racetrackScale.x * 2, racetrackScale.x * 4);
        float zScale = UnityEngine.Random.Range(0.8f, 1.1f);
        Vector3 size = new Vector3(thickness, width, zScale);

        int roadblockCount = 1;
        for (int i = 0; i < roadblockCount; i++)
        {
            startPos.z = CreateRoadBlock(startPos, size, racetrackPiece);
        }

        return startPos.z;
    }

    public void setAllObstacleColors()
    {
        foreach (GameObject x in obstacles)
        {
            if (x != null)
            {
                if (x.GetComponent<SpeedPowerup>() == null)
                {
                    changeObstacleColorBasedUponPlayerHealth(x);
                }
            }
        }
    }

    void changeObstacleColorBasedUponPlayerHealth(GameObject obstacle)
    {
        // The float cast avoids integer division. With health 0 the color is cyan, at 10 it is
        // halfway, and at 20 it is fully red.
        Color newRGB = Color.Lerp(Color.red, Color.cyan, ((PlayerLocomotion.maxPlayerHealth - playerScript.getHealth()) / (float) PlayerLocomotion.maxPlayerHealth));
        setColor(obstacle, newRGB);
    }

    public void setColor(GameObject obj, Color color, bool setOutlineShader = true)
    {
        Renderer rend = obj.GetComponent<Renderer>();
        // Reading material gives each renderer its own copy, so recoloring one obstacle leaves the
        // others unchanged.
        rend.material.color = color;
        if (setOutlineShader)
            rend.material.shader = outlineShader;
    }

    void setEmissiveColor(GameObject obj, Color baseColor)
    {
        Renderer rend = obj.GetComponent<Renderer>();
        // After the shared lightMaterial is assigned, reading material makes a per-lamp copy, so
        // each lamp keeps its own emission color.
        rend.material = lightMaterial;

        float intensity = 0.5f;
        Color lampCol = baseColor * Mathf.LinearToGammaSpace(intensity);

        rend.material.globalIlluminationFlags = MaterialGlobalIlluminationFlags.RealtimeEmissive;
        rend.material.SetColor("_EmissionColor", lampCol);
    }

    Color getRandColor()
    {
        Color result = baseColorsForRandomGeneration[UnityEngine.Random.Range(0, baseColorsForRandomGeneration.Length)];
        float randNumToChangeBy = UnityEngine.Random.Range(-0.2f, 0.2f);
        // The same shift to all three channels lightens or darkens the color while keeping its hue
        // roughly the same. Alpha is left unchanged.
        result.r += randNumToChangeBy;
        result.g += randNumToChangeBy;
        result.b += randNumToChangeBy;
        return result;
    }

    public int getDifficulty()
    {
        int difficulty = 1;
        // Each threshold crossed adds one level: 9 pieces give 2, 13 give 3, 17 give 4 and 24 give
        // 5.
        difficulty += Convert.ToInt32(numCylindersCreatedThusFar > 8);
        difficulty += Convert.ToInt32(numCylindersCreatedThusFar > 12);
        difficulty += Convert.ToInt32(numCylindersCreatedThusFar > 16);
        difficulty += Convert.ToInt32(numCylindersCreatedThusFar > 23);
        return difficulty;
    }

    float staticObstacleZBuffer()
    {
        float maxZBuffer;
        switch (getDifficulty ())
        {
            case 1:
                    maxZBuffer = 3.5f;
                    break;
            case 2:
                    maxZBuffer = 2.5f;
                    break;
            case 3:
                    maxZBuffer = 2.5f;
                    break;
            case 4:
                    maxZBuffer = 3.0f;
                    break;
            default:
                    maxZBuffer = 3.5f;
                    break;
        };
        // The gap is between half and all of the maximum. For example, difficulty 2 gives 1.25 to
        // 2.5 units.
        return UnityEngine.Random.Range(maxZBuffer / 2, maxZBuffer);
    }

    


    //---
    // Structs
    //---

    struct RacetrackPiece
    {
        public GameObject surroundingWalls;
        public GameObject cylinder;
        public float rotationY;

        public RacetrackPiece(GameObject racetrackCylinder,GameObject parentOfAllMyWalls)
        {
            cylinder = racetrackCylinder;
            surroundingWalls = parentOfAllMyWalls;
            rotationY = 0;
        }

        public void cleanUpObjects()
        {
            // Destroy takes effect at the end of the frame and also removes the obstacles parented
            // to the cylinder.
            Destroy(cylinder);
            Destroy(surroundingWalls);
        }
    }
}
