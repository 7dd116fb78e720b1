using UnityEngine;
using System.Collections.Generic;
public class GameControllerScript : MonoBehaviour
{
	public TweenPosition InputTargetTweenPosition;
	public GameManager gameManager; //This object is contain references of the all the scripts
	public ArrowScript arrowScript; //This script takes care of object movement
	public GameObject parentPlatform;
	public GameObject parentCeiling;
	public GameObject parentObstacleSet;
	private Vector3 currentPlatformPosition = Vector3.zero;//Stores the position of the current platform being generated
	private Vector3 currentCeilingPosition = Vector3.zero;
	private Vector3 offsetPlatformPosition = Vector3.zero;//Stores the position of the previous platform generated
	[HideInInspector]
	public Vector3 firstPlatformPosition = new Vector3(11f, 0f, 0f);//position of the firstGenerated platform
	public GameObject platform;
	public PlayerSelectionController playerSelectionControllerScript;

	GameObject player;
	GameObject targets;
	GameObject currentCeilingPostionObject;

	public GameObject[] ceilingsArray;
	[HideInInspector]
	public UIScript uIScript;
	[HideInInspector]
	public PlayerScript playerScript;
	[HideInInspector]
	public AudioManagerScript audioManagerScript;
	[HideInInspector]
	public CameraScript cameraScript;
	[HideInInspector]
	public UICenterOnChild uiCenterOnChildScript;

	CeilingScript ceilingScript;
	ObstacleScript obstacleScript;
	PlatformScript platformScript;
	DeployerScript deployerScript;
	[HideInInspector]
	public GameObject cameraPoint;//a point in heroes back infront of a player this is also used by the main camera to follow the player
	[HideInInspector]
	public GameObject myCamera;//use to acces any component of the camera

	[HideInInspector]
	public Vector3 ceilingMovementTargetPoint;//Target points for ceilings to destroyed


	public GameObject deployer;//deployer reference gameObject

	public int numberOfDeployer;//number of deployers to be generated

	public List<GameObject> deployerSet = new List<GameObject>();

	public GameObject[] obstacleReferenceArray;//reference array of all types of obstacle 

	[System.Serializable]
	public class ObstaclesSet
	{
		public List<GameObject> obstacleList = new List<GameObject>();//A list to store instantiated game obstacle objects
	}

	public int numberOfEachTypeOfObstacle;
	public ObstaclesSet[] obstacleSetArray;//An array to divide obstaclesSet into indivisual sets

	public GameObject[] platformReferenceArray;
	public int numberOfEachTypeOfPlatform;
	public ObstaclesSet[] platformSetArray;


	public int minimumPlatformDistance;
	public int maximumPlatformDistance;
	private int defaultMinimumPlatformDistance;
	//Variables to make pattern
	[System.Serializable]
	public class SetType
	{
		public int[] set; 
	}
	public SetType[] obstaclePatternForVeryEasyLevel;
	public SetType[] obstaclePatternForEasyLevel;
	public SetType[] obstaclePatternForMediumLevel;
	public SetType[] obstaclePatternForHardLevel;
	public SetType[] obstaclePatternForVeryHardLevel;
	int currentPlatformType;//current platform type
	int previousPlatformType;//previous platform type
	int samePlatformCounter;//Counter which count the number of time same platform is generated

	//Variables defining the range of platform and obstacles
	private int obstacleRangeforVeryEasyLevel = 7;//Obstacle type 0 to 6
	private int obstacleRangeforEasyLevel = 7;
	private int obstacleRangeforMediumLevel = 7;
	private int obstacleRangeforHardLevel = 7;
	private int obstacleRangeforVeryHardLevel = 7;

	public int rowNumber;
	private int previousRow;

	private int platformRangeForVerEasyLevel = 2;//platform type 0 to 3;
	private int platformRangeForEasyLevel = 2;
	private int platformRangeForMediumLevel = 3;
	private int platformRangeForHardLevel = 4;
	private int platformRangeForVerHardLevel = 4;

	//Patterns Array:-The actual measures of platform and obstacle can't be measured at editor time
	//ranges differenet patterns types	
	private int patternRangeForVeryEasyLevel = 1;
	private int patternRangeForEasyLevel = 2;
	private int patternRangeForMediumLevel = 3;
	private int patternRangeForHardLevel = 4;
	private int patternRangeForVeryHardLevel = 5;



	void Awake()
	{		
		cameraPoint = GameObject.FindGameObjectWithTag("CameraPoint");
		myCamera = GameObject.FindGameObjectWithTag("MainCamera");
		// Hides the reference prefabs in the scene so only the pooled copies are seen.
		DeactivateAllObstacles();
		player=GameObject.FindGameObjectWithTag("Player");
		targets=GameObject.FindGameObjectWithTag("Targets");
		uIScript=GameObject.FindGameObjectWithTag("UIRoot").GetComponent<UIScript>();
		uiCenterOnChildScript=GameObject.FindGameObjectWithTag("UIGrid").GetComponent<UICenterOnChild>();
		cameraScript=myCamera.GetComponent<CameraScript>();	
	}

	void Start()
	{
		audioManagerScript=GameObject.FindGameObjectWithTag("AudioManager").GetComponent<AudioManagerScript>();
		SetMinimumPlatformDistance();
		defaultMinimumPlatformDistance = minimumPlatformDistance;
		ceilingMovementTargetPoint = parentCeiling.transform.position + new Vector3(-50,0,0);
		playerScript = player.GetComponent<PlayerScript>();
		currentCeilingPosition = parentCeiling.transform.position;
		SetMinimumPlatformDistance();
		// The pools must be filled before GeneratePlatform and GenerateCeilings, which take
		// objects from them.
		GenerateAndAddObstacleInToList();// generate all the obstacles not showing on the screen in the beginning
		GenerateAndAddPlatformInToList();// Generate platform
		GenerateAndAddDeployerInToList();//generate deppoyers
		GeneratePlatform();//Generate 4 platforms showing on the screen in the beggining
		GenerateCeilings();//generate serveral ceilings containing random platforms
		
	}

	//measures the distance to be covered between two platforms:-Target Device:means the devcie for which the game is built
	void SetMinimumPlatformDistance()
	{
		if (gameManager.userDevice == GameManager.Device.IPhone5 || gameManager.userDevice == GameManager.Device.IPhone4)
		{
			minimumPlatformDistance = 7;
		}
		else
		{
			minimumPlatformDistance = 5;
		}
	}

	//This function Sets all the obstacle objects reference in Editor to inactive
	void DeactivateAllObstacles() 
	{
		int iCounter = obstacleReferenceArray.Length;
		while (iCounter-- > 0)
		{
			obstacleReferenceArray[iCounter].SetActive(false);
		}
		iCounter = platformReferenceArray.Length;
		while (iCounter-- > 0)
		{
			platformReferenceArray[iCounter].SetActive(false);
		}
		deployer.SetActive(false);// Sets the deployer reference object to inactive in the editor
	}
	//Sets the position for the platform in the begginning of the game
	void GeneratePlatform()
	{
		// A restart starts the first platform closer, at the minimum distance instead of
		// firstPlatformPosition.
		if (PlayerPrefs.GetInt("isClickedOnRestart") == 0)
		{		
			offsetPlatformPosition = firstPlatformPosition;
		}
		else
		{		
			offsetPlatformPosition = new Vector3(minimumPlatformDistance,0,0);
		}
		// Four platforms are placed at start; ResetPlatform keeps that count by placing one for
		// each one recycled.
		for (int i = 0; i < 4; i++)
		{			
			SetPlatformToForward();//Generates platform		
		}
	}

	//generates ceilings
	void GenerateCeilings()
	{		
		int iCounter=ceilingsArray.Length;
		for (int i = 0; i < iCounter; i++)
		{
			GameObject newCeiling = Instantiate(ceilingsArray[i]) as GameObject;
			newCeiling.transform.position = currentCeilingPosition;
			ceilingScript = newCeiling.GetComponent<CeilingScript>();
			currentCeilingPostionObject = ceilingScript.ceilingEndPoint;
			currentCeilingPosition = currentCeilingPostionObject.transform.position;
			newCeiling.transform.parent = parentCeiling.transform;
			//skip first ceiling from adding obstacle on it
			if (i > 0)
			{
				SetObstaclesToCeiling(newCeiling);//Generate Obstacles
			}
		}
	}

	//Generate Random obstacles and save them in a list
	void GenerateAndAddObstacleInToList()
	{		
		int iCounter=obstacleReferenceArray.Length;
		for (int i = 0; i < iCounter; i++)
		{
			for (int j = 0; j < numberOfEachTypeOfObstacle; j++)
			{
				GameObject obstacle = Instantiate(obstacleReferenceArray[i])  as GameObject;
				obstacle.transform.parent = parentObstacleSet.transform;
				obstacle.transform.localPosition = Vector3.zero;				
				obstacleSetArray[i].obstacleList.Add(obstacle);
			}
		}
	}

	//Generate platform upper part and save them in a list
	void GenerateAndAddPlatformInToList()
	{		
		int iCounter = platformReferenceArray.Length;
		for (int i = 0; i < iCounter; i++)
		{
			for (int j = 0; j < numberOfEachTypeOfPlatform; j++)
			{
				GameObject platform = Instantiate(platformReferenceArray[i])  as GameObject;
				platform.transform.parent = parentPlatform.transform;
				platform.transform.localPosition = Vector3.zero;				
				platformSetArray[i].obstacleList.Add(platform);
			}
		}
	}

	//add deployers to a list
	void GenerateAndAddDeployerInToList()
	{		
		int iCounter = numberOfDeployer;
		for (int i = 0; i < iCounter; i++)
		{
			GameObject tempDeployer = Instantiate(deployer)  as GameObject;
			tempDeployer.transform.parent = parentObstacleSet.transform;
			tempDeployer.transform.localPosition = Vector3.zero;			
			deployerSet.Add(tempDeployer);
		}
	}

	//camera movement
	void Update()
	{
		// Follows the camera point on x only, capped per frame by cameraMovementSpeed; y and z
		// stay fixed.
		myCamera.transform.position = Vector3.MoveTowards(myCamera.transform.position, new Vector3(cameraPoint.transform.position.x, myCamera.transform.position.y, myCamera.transform.position.z), gameManager.cameraMovementSpeed);		
	}

	//Reset Targets
	public void ResetTargets()
	{
		// Brings targets up to the player only when they have fallen behind it.
		if (targets.transform.localPosition.x < player.transform.localPosition.x)
		{
			targets.transform.localPosition = player.transform.localPosition;
		}
	}

	//generate new platform
	public void SetPlatformToForward()
	{
		GameObject newPlatform;
		int localPlatformType = SelectPlatformType();
		// Takes the head of the pool for this type without checking its count; the list must hold
		// at least one platform here or the index throws. ResetPlatform refills it before calling
		// back in.
		newPlatform = platformSetArray[localPlatformType].obstacleList[0];
		DefineHeightAndDistanceForPlatform(newPlatform);//Defines the position on the platform
		// Removed only after positioning, so the object stays in the pool if
		// DefineHeightAndDistanceForPlatform throws.
		platformSetArray[localPlatformType].obstacleList.RemoveAt(0);
		newPlatform.SetActive(true);
	}

	//select a platform based on the arrays defined for each level
	int SelectPlatformType()
	{
		int randomType = 0;
		int platformRange = 0;
		if (gameManager.gameLevel == GameManager.GameLevel.VeryEasy)
		{
			platformRange = platformRangeForVerEasyLevel;
			randomType = Random.Range(0, platformRangeForVerEasyLevel);
		}
		else if (gameManager.gameLevel == GameManager.GameLevel.Easy)
		{
			platformRange = platformRangeForEasyLevel;
			randomType = Random.Range(0, platformRangeForEasyLevel);
		}
		else if (gameManager.gameLevel == GameManager.GameLevel.Medium)
		{
			platformRange = platformRangeForMediumLevel;
			// Medium and above start from platformRangeForVerEasyLevel (2), so types 0 and 1 come
			// only from the repeat rules; Random.Range with ints excludes the upper bound, so Hard
			// gives 2 or 3.
			randomType = Random.Range(platformRangeForVerEasyLevel, platformRangeForMediumLevel);
		}
		else if (gameManager.gameLevel == GameManager.GameLevel.Hard)
		{
			platformRange = platformRangeForHardLevel;
			randomType = Random.Range(platformRangeForVerEasyLevel, platformRangeForHardLevel);
		}
		else if (gameManager.gameLevel == GameManager.GameLevel.VeryHard)
		{
			platformRange = platformRangeForVerHardLevel;
			randomType = Random.Range(platformRangeForVerEasyLevel, platformRangeForVerHardLevel);
		}
		currentPlatformType = randomType;
		// Type 2 never follows type 2: the second one is forced to type 1, so two long platforms
		// never come back to back.
		if (currentPlatformType == 2 && previousPlatformType == 2)
		{
			currentPlatformType = 1;//managing greater than 20m walk	
			samePlatformCounter = 0;
		}
		else if (currentPlatformType == previousPlatformType)
		{
			// samePlatformCounter is 1 once a type has already repeated once, so this catches the
			// third in a row and nudges it to a neighbouring type. Only the lowest and highest
			// types are nudged; a middle type is not, and just keeps counting.
			if (samePlatformCounter == 1 && currentPlatformType == 0)
			{			
				currentPlatformType += 1;//manages same platform occuring 3 times	
				samePlatformCounter = 0;
			}
			else if (samePlatformCounter == 1 && currentPlatformType == platformRange - 1)
			{
				currentPlatformType -= 1;//manages same platform occuring 3 times	 
				samePlatformCounter = 0;
			}
			else
			{		
				samePlatformCounter += 1;
			}
		}
		else
		{		
			samePlatformCounter = 0;
		}
		previousPlatformType = currentPlatformType;
		return currentPlatformType;
	}

	//Defines the height and distance between two platforms
	void DefineHeightAndDistanceForPlatform(GameObject newPlatform)
	{
		if (gameManager.gameLevel == GameManager.GameLevel.VeryEasy)
		{
			maximumPlatformDistance = 10;
		}
		else
		{
			maximumPlatformDistance = 15;
		}
		currentPlatformPosition = offsetPlatformPosition;//Sets the old position(previous platfrom position) to currrent position

		// Integer Random.Range excludes the maximum: on VeryEasy with the default minimum of 5 the
		// gap is 5 to 9.
		int tempDistance = Random.Range(minimumPlatformDistance, maximumPlatformDistance);
		offsetPlatformPosition += new Vector3(tempDistance, 0, 0);//increases offsetPlatformPosition by tempDistance(random in range of variables define
		//manages game levels
		if (tempDistance <= 11 && gameManager.userDevice == GameManager.Device.IPhone5)
		{
			minimumPlatformDistance = 13;
		}
		else if (tempDistance <= 8 && gameManager.userDevice == GameManager.Device.IPhone4)
		{
			minimumPlatformDistance = 13;
		}
		else if (tempDistance <= 8 && gameManager.userDevice == GameManager.Device.Ipad)
		{
			minimumPlatformDistance = 9;
		}
		else
		{
			// defaultMinimumPlatformDistance is captured in Start after
			// SetMinimumPlatformDistance, so it is 7 or 5 by device.
			minimumPlatformDistance = defaultMinimumPlatformDistance;
		}

		newPlatform.transform.position = currentPlatformPosition;//sets the new platform to currentPlatformPosition

		//Manages 1m height walk: by generating a random integer btw 0 to 5 ,dividing by 2 and adding to the y location
		float tempHeight = Random.Range(0, 6) / 2f;
		newPlatform.transform.position = new Vector3(newPlatform.transform.position.x, newPlatform.transform.position.y + tempHeight, newPlatform.transform.position.z);

	}

	//resets the platform after it is being destroyed
	public void ResetPlatform(GameObject newPlatform)
	{
		platformScript = newPlatform.GetComponent<PlatformScript>();
		platformScript.platformSizeObject.transform.localScale = Vector3.one;
		newPlatform.transform.position = Vector3.zero;
		platformScript.platformUpperPartScript.platformCollider.gameObject.SetActive(true);
		platformScript.platformUpperPartScript.ResetAnimation();
		platformScript.platformUpperPartScript.ResetCracks();
		platformScript.isStartingPlatform = false;//setting isStartingPlatform to false
		//adds the platform to the list from which it was taken 		
		platformSetArray[platformScript.platformUpperPartScript.platformId - 1].obstacleList.Add(newPlatform);
		newPlatform.gameObject.SetActive(false);
		// Each platform returned to its pool at once brings a new one ahead, so the number of live
		// platforms stays at the four set in GeneratePlatform.
		SetPlatformToForward();//Generates new platform
	}

	//resets the ceiling after it has been destroyed
	public void ResetCeiling(GameObject newGameObject)
	{

		// Obstacles are attached before the move; they are parented to the ceiling's obstacle
		// places, so they move with it.
		SetObstaclesToCeiling(newGameObject);
		ceilingScript = newGameObject.GetComponent<CeilingScript>();
		// Each recycled ceiling is laid at the end point of the last one placed, then its own end
		// point becomes the next anchor; currentCeilingPostionObject must be set by
		// GenerateCeilings first.
		newGameObject.transform.position = currentCeilingPostionObject.transform.position;
		currentCeilingPostionObject = ceilingScript.ceilingEndPoint;		

	}


	//enables the generation of random obstacles or set of obstacles
	void SetObstaclesToCeiling(GameObject newGameObject)
	{		
		if (gameManager.gameLevel == GameManager.GameLevel.VeryEasy || gameManager.gameLevel == GameManager.GameLevel.Easy || gameManager.gameLevel == GameManager.GameLevel.Medium)
		{
			if (Random.Range(0, 2) == 0)
			{				
				GenerateRandomObstacles(newGameObject);//all the levels below very hard
			}
			else
			{				
				GenerateObstaclePattern(newGameObject);//all the levels below very hard
			}
		}
		else
		{			
			GenerateObstaclePattern(newGameObject);//all the levels above very easy 
		}
	}

	//generates and places random obstacles from obstacleReferenceArray
	void GenerateRandomObstacles(GameObject newGameObject)
	{
		int randomObstacleType;
		int startSpace = 0;
		if (gameManager.gameLevel == GameManager.GameLevel.VeryEasy)
		{
			randomObstacleType = Random.Range(0, obstacleRangeforVeryEasyLevel);
			startSpace = 2;//object spawning postiion :-0,1,2
			PlaceObstacles(newGameObject, randomObstacleType, startSpace);
		}
		else if (gameManager.gameLevel == GameManager.GameLevel.Easy)
		{			
			for (startSpace = 1; startSpace <= 3; startSpace += 2)//object spawning postiion :-1,3
			{
				randomObstacleType = Random.Range(0, obstacleRangeforEasyLevel);
				PlaceObstacles(newGameObject, randomObstacleType, startSpace);
			}
		}
		else if (gameManager.gameLevel == GameManager.GameLevel.Medium)
		{
			for (startSpace = 0; startSpace <= 4; startSpace += 2)//object spawning postiion :-0,2,4
			{
				randomObstacleType = Random.Range(0, obstacleRangeforMediumLevel);
				PlaceObstacles(newGameObject, randomObstacleType, startSpace);
			}
		}
		else if (gameManager.gameLevel == GameManager.GameLevel.Hard)
		{
			for (startSpace = 0; startSpace <= 4; startSpace++)//object spawning postiion :-0,1,2,3,4
			{
				randomObstacleType = Random.Range(0, obstacleRangeforHardLevel);
				PlaceObstacles(newGameObject, randomObstacleType, startSpace);
			}
		}
		else if (gameManager.gameLevel == GameManager.GameLevel.VeryHard)
		{
			for (startSpace = 0; startSpace <= 4; startSpace++)//object spawning postiion :-0,1,2,3,4
			{
				randomObstacleType = Random.Range(0, obstacleRangeforVeryHardLevel);
				PlaceObstacles(newGameObject, randomObstacleType, startSpace);
			}
		}
	}


	//Places the obstacles by taking them from the list 

	void PlaceObstacles(GameObject newGameObject, int row, int objectPlace)
	{
		ceilingScript = newGameObject.GetComponent<CeilingScript>();		
		// No count check here, unlike SetObstaclePattern; the pool for this row must not be empty.
		GameObject newObstacle = obstacleSetArray[row].obstacleList[0];//get the objects at 0th index from the desired list
		newObstacle.transform.parent = ceilingScript.obstaclePlace[objectPlace];//sets the object placed in ceiling at objectPlace generated by while loop
		newObstacle.transform.localPosition = Vector3.zero;		
		obstacleSetArray[row].obstacleList.RemoveAt(0);//remove the object
		newObstacle.SetActive(true);//enables the object;
	}

	//Sets the obstacle genaration pattern according to the levels 
	private void GenerateObstaclePattern(GameObject newGameObject)
	{		
		int typePattern = SelectPatternType();
		switch (typePattern)
		{
			case 1:
				SetObstaclePattern(newGameObject, obstaclePatternForVeryEasyLevel);//Manages obstacle patterns
				break;
			case 2:
				SetObstaclePattern(newGameObject, obstaclePatternForEasyLevel);//Manages obstacle patterns
				break;
			case 3:
				SetObstaclePattern(newGameObject, obstaclePatternForMediumLevel);//Manages obstacle patterns
				break;
			case 4:
				SetObstaclePattern(newGameObject, obstaclePatternForHardLevel);//Manages obstacle patterns
				break;
			case 5:
				SetObstaclePattern(newGameObject, obstaclePatternForVeryHardLevel);//Manages obstacle patterns
				break;
		}
	}

	//Selects a pattern based on the current level
	private int SelectPatternType()
	{
		if (gameManager.gameLevel == GameManager.GameLevel.VeryEasy)
		{
			// The upper bound is exclusive, so VeryEasy always returns 1, Easy 1 to 2 and Medium 1
			// to 3; Hard and VeryHard add 1 to reach 4 and 5.
			return Random.Range(patternRangeForVeryEasyLevel, patternRangeForEasyLevel);
		}
		else if (gameManager.gameLevel == GameManager.GameLevel.Easy)
		{
			return Random.Range(patternRangeForVeryEasyLevel, patternRangeForMediumLevel);
		}
		else if (gameManager.gameLevel == GameManager.GameLevel.Medium)
		{
			return Random.Range(patternRangeForVeryEasyLevel, patternRangeForHardLevel);
		}
		else if (gameManager.gameLevel == GameManager.GameLevel.Hard)
		{
			return Random.Range(patternRangeForMediumLevel, patternRangeForHardLevel + 1);
		}
		else if (gameManager.gameLevel == GameManager.GameLevel.VeryHard)
		{
			return Random.Range(patternRangeForHardLevel, patternRangeForVeryHardLevel + 1);
		}
		return Random.Range(patternRangeForVeryEasyLevel, patternRangeForEasyLevel);
	}

	//Sets the pattern generated to the ceiling
	private void SetObstaclePattern(GameObject newGameObject, SetType[] obstaclePatternSet)
	{
		//select a row to genrate random object
		int row = Random.Range(0, obstaclePatternSet.Length);
		// Avoids picking the same pattern row as the last call by stepping one row, down from the
		// last row and up otherwise. previousRow is shared across all pattern sets; a single row
		// has nothing to step to, so it repeats.
		if (row == previousRow && obstaclePatternSet.Length > 1)
		{
			if (row == obstaclePatternSet.Length - 1)
			{
				row--;
			}
			else
			{
				row++;
			}
		}
		previousRow = row;		
		int iCounter = obstaclePatternSet[row].set.Length;//Length of the pattern along x-axis
		Vector3 tempPosition = Vector3.zero;//Generates a position offset for generating pattern
		bool enableSettingPostionAtFirstTime = false;//to make sure only the first part of the okay setter to set the position which only once
		int startSpace = 0;//determines the start position of the pattern
		//iteraters through the heights array
		for (int i = 0; i < iCounter; i++)
		{
			// Values 1 to 7 name an obstacle type, 1-based into obstacleSetArray; any other value
			// is a gap that restarts the chain at the next place.
			if (obstaclePatternSet[row].set[i] >= 1 && obstaclePatternSet[row].set[i] <= 7)
			{
				int obstaclePatternSetIndex = obstaclePatternSet[row].set[i] - 1;//Decide the postion of the object in ceiling
				ceilingScript = newGameObject.GetComponent<CeilingScript>();
				if (obstacleSetArray[obstaclePatternSetIndex].obstacleList.Count == 0)
				{
					Debug.Log("obstacleSetArray is Empty !! Please Wait");
					// An empty pool stops the rest of this pattern, so the ceiling gets only the
					// obstacles placed so far.
					break;
				}
				GameObject newObstacle = obstacleSetArray[obstaclePatternSetIndex].obstacleList[0];
				obstacleScript = newObstacle.GetComponent<ObstacleScript>();				
				// The first obstacle of a run sits on its obstacle place; the ones after it chain
				// on from the previous obstacle's end point, all parented to the same place.
				if (!enableSettingPostionAtFirstTime)
				{					
					startSpace = i;
					// Pattern positions past the last obstacle place are clamped to it, so longer
					// patterns pile up on the final place.
					if (startSpace > ceilingScript.obstaclePlace.Length - 1)
					{
						startSpace = ceilingScript.obstaclePlace.Length - 1;
					}
					newObstacle.transform.parent = ceilingScript.obstaclePlace[startSpace];
					tempPosition = ceilingScript.obstaclePlace[startSpace].transform.position;
					enableSettingPostionAtFirstTime = true;
				}
				else
				{
					newObstacle.transform.parent = ceilingScript.obstaclePlace[startSpace];
				}
				newObstacle.transform.position = tempPosition;
				tempPosition = obstacleScript.endPoint.gameObject.transform.position;				
				obstacleSetArray[obstaclePatternSetIndex].obstacleList.RemoveAt(0);
				newObstacle.SetActive(true);
			}
			else
			{
				startSpace = i;
				if (startSpace > ceilingScript.obstaclePlace.Length - 1)
				{
					startSpace = ceilingScript.obstaclePlace.Length - 1;
				}
				tempPosition = ceilingScript.obstaclePlace[startSpace].transform.localPosition;
				enableSettingPostionAtFirstTime = false;
			}
		}
	}


	//resets the obstacles
	public void ResetObstacles(GameObject newObstacle)
	{
		obstacleScript = newObstacle.GetComponent<ObstacleScript>();		
		// id is 1-based, matching the obstacleSetArray index plus one.
		obstacleSetArray[obstacleScript.id - 1].obstacleList.Add(newObstacle);//add the obstacles in the indivisula list		
		newObstacle.SetActive(false);//Disable the obstacle game object
		newObstacle.transform.parent = parentObstacleSet.transform;
		newObstacle.transform.localPosition = Vector3.zero;
	}

	//resets Deployers
	public void ResetDeployer(GameObject newDeployer)
	{
		deployerScript = newDeployer.GetComponent<DeployerScript>();//get Deployer Script
		deployerScript.deployerRigidBody.useGravity = false;
		deployerScript.deployerRigidBody.isKinematic = true;
		deployerScript.deployerRigidBody.detectCollisions = false;
		deployerScript.canMove = false;
		deployerScript.canThrow = false;
		newDeployer.SetActive(false);//disable deployer
		newDeployer.transform.rotation = Quaternion.identity;
		newDeployer.transform.parent = parentObstacleSet.transform;
		deployerSet.Add(newDeployer);//add deployers to the list
	}
}
