/*
 * Builds a path of tiles ahead of the player, adds Sky planes and shows a banner ad. Start lays
 * firstmapCreate path runs, then a starting platform and a first Sky plane. After that,
 * FixedUpdate adds one run each physics step while the path end lastCube is within createDistance
 * of the player on x or z. It adds a Sky plane once the player is 20 past lastSky on either axis.
 * The Cube field is reassigned to whichever tile prefab is picked, and its Destroy settings are
 * written on that prefab, so each copy inherits them.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.UI;

public class Generation : MonoBehaviour {

	private BannerView bannerView;
	private AdRequest request;
	public string AdmobBannerGoogle;
	public string AdmobBannerIos;
	string adUnitId;

	public GameObject Cube;
    public GameObject CubeRock;
    public GameObject CubeFlower;
	public GameObject CubeGrass;
    public GameObject Sky;
	public GameObject Player;

	public GameObject Collectable;
	public int straightChance;

	public int firstmapCreate;
    private float Skystep;

	public int collectableChance;
    public int rockorgrassChance;
    private int directionRand;
	private int lengthRand;
	private int pickupRand;
    Destroy destroyscript;

	bool firstRun = true;

	Vector3 intPos = new Vector3(0,0,0);
	public Vector3 lastCube = new Vector3(0,0,0);
	public Vector3 lastSky = new Vector3(0,0,0);
	Vector3 playerPos = new Vector3(0,0,0);
	public Vector3 posDiff;
    public Vector3 skyDiff;
	public int platformsize;
	public int createDistance;
    public int planeCreateDistance;
    public Vector3 distancePlane;


    /// <summary>
    /// Loads a smart banner at the bottom of the screen for the AdmobBannerGoogle unit and routes
    /// its events to the handlers below.
    /// </summary>
    private void RequestBanner()
	{

		adUnitId = AdmobBannerGoogle;
		bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Bottom);
		request = new AdRequest.Builder()
			.Build();
		this.bannerView.LoadAd(request);
		this.bannerView.AdLoaded += this.HandleAdLoaded;
		this.bannerView.AdFailedToLoad += this.HandleAdFailedToLoad;
		this.bannerView.AdOpened += this.HandleAdOpened;
		this.bannerView.AdClosing += this.HandleAdClosing;
		this.bannerView.AdClosed += this.HandleAdClosed;
		this.bannerView.AdLeftApplication += this.HandleAdLeftApplication;


	}

	public void HandleAdLoaded (object sender, System.EventArgs args)
	{
		MonoBehaviour.print("HandleAdLoaded event received.");

	}

	public void HandleAdFailedToLoad (object sender, AdFailedToLoadEventArgs args)
	{
		MonoBehaviour.print("HandleFailedToReceiveAd event received with message: " + args.Message);

	}

	public void HandleAdOpened (object sender, System.EventArgs args)
	{
		// A timeScale of 0 pauses physics and time-scaled movement while the ad is open;
		// HandleAdClosing sets it back to 1.
		Time.timeScale = 0 ;
		MonoBehaviour.print("HandleAdOpened event received");
	}
	
	public void HandleAdClosing (object sender, System.EventArgs args)
	{
		Time.timeScale = 1;
		// RequestBanner is called only from Start, so once destroyed here the banner does not come
		// back.
		bannerView.Destroy();
		MonoBehaviour.print("HandleAdClosing event received");
	}
	
	public void HandleAdClosed (object sender, System.EventArgs args)
	{
		MonoBehaviour.print("HandleAdClosed event received");
	}

	public void HandleAdLeftApplication (object sender, System.EventArgs args)
	{
		MonoBehaviour.print("HandleAdLeftApplication event received");
	}

	// Use this for initialization
	void Start () {

		RequestBanner();
		destroyscript = Cube.GetComponent<Destroy>();
		// Runs are laid before the platform, and the first run starts from the platform's first
		// tile position because firstRun is still true.
		for(int x = 0; x < firstmapCreate; x++) {
			CreateCubes();
		}
		CreatePlatform();
        	CreateSky();
	}

	void FixedUpdate () {



		playerPos = Player.transform.position;

        	posDiff = lastCube - playerPos;


		// Runs extend along +x or +z at random, so either axis coming within createDistance adds
		// one run per physics step until the path end is far enough ahead again.
		if(posDiff.x <= createDistance || posDiff.z <= createDistance) {
		CreateCubes ();
		}

        	skyDiff = lastSky - playerPos;
        
        	if(skyDiff.x <= -20 || skyDiff.z <= -20) {
			CreateSky();
		}

	}

	

    /// <summary>
    /// Skystep is 0 on the first call, so the first plane sits at lastSky's x and z at height -1.3.
    /// Each later plane is 140 further on both axes, for example (0,-1.3,0) then (140,-1.3,140).
    /// </summary>
    private void CreateSky() {
        Vector3 intPlanePos = new Vector3(0 ,-1.3f, 0 );
        Vector3 lastPlanePos = new Vector3(lastSky.x+Skystep,intPlanePos.y,lastSky.z+Skystep);
        GameObject newPlane = Instantiate(Sky);
        newPlane.transform.position = lastPlanePos;
        newPlane.transform.rotation = Quaternion.Euler(0,-140,0);
        lastSky = lastPlanePos;
        Skystep = 140;
    }

    private void CreatePlatform() {
		// Integer division sets the first tile: platformsize 5 starts at (2,2,2) and fills a 5 × 5
		// block, stepping back by the tile's z scale along x for each tile and along z for each
		// row.
		Vector3 startCubePos = new Vector3((platformsize/2),2,(platformsize/2));
		float start_x =  startCubePos.x;
		float start_y =  startCubePos.y;
		float start_z =  startCubePos.z;
		for(int x = 0; x < platformsize; x++) {
		for(int y = 0; y < platformsize; y++) {
			// grassRand runs from 1 to rockorgrassChance, and only its top value picks flower or
			// rock, split evenly. With rockorgrassChance 10 that gives grass 9/10, flower 1/20 and
			// rock 1/20.
			int grassRand = UnityEngine.Random.Range(1,rockorgrassChance+1);
			int flowerorrockRand = UnityEngine.Random.Range(1,3);
			if(grassRand < rockorgrassChance) {
				Cube = CubeGrass;
			}

			else {
				if(flowerorrockRand == 1) {
					Cube = CubeFlower;
				}
				if(flowerorrockRand == 2) {
					Cube = CubeRock;
				}
			}

			destroyscript = Cube.GetComponent<Destroy>();
			// Platform copies get a pass distance of 30 and a fall speed of 100; CreateCubes sets
			// 3 and 1 back on the prefab before making its own copies.
			destroyscript.destroyDistance = 30;
			destroyscript.fallSpeed = 100;
			
			GameObject newCube = Instantiate(Cube);
			Vector3 newPos = new Vector3(start_x,start_y,start_z);
			newCube.transform.position = newPos;
			newCube.transform.rotation = Quaternion.Euler(-90,0,0);
			start_x -= Cube.transform.localScale.z;
		}
		start_z -= Cube.transform.localScale.z;
		start_x = startCubePos.x;


		}

	}
    
	private void CreateCubes() {

		int grassRand = UnityEngine.Random.Range(1,rockorgrassChance+1);
        int flowerorrockRand = UnityEngine.Random.Range(1,3);
		if(grassRand < rockorgrassChance) {
				Cube = CubeGrass;
			}

			else {
				if(flowerorrockRand == 1) {
					Cube = CubeFlower;
				}
				if(flowerorrockRand == 2) {
					Cube = CubeRock;
				}
			}

			destroyscript = Cube.GetComponent<Destroy>();
			destroyscript.destroyDistance = 3;
			destroyscript.fallSpeed = 1;
			
		// Range(1,3) gives 1 or 2: a 1 extends the path along +z and a 2 along +x.
		directionRand = UnityEngine.Random.Range(1,3);
		if(directionRand == 1) {
			if(firstRun == true) {
				lastCube = new Vector3((platformsize/2),2,(platformsize/2));
			}
			// A run holds 1 to straightChance-1 tiles, because the maximum of the int Range is
			// exclusive.
			lengthRand = UnityEngine.Random.Range(1,straightChance);
			for(int x = 0 ; x < lengthRand; x++)
			{
				
				intPos= new Vector3 (lastCube.x,  lastCube.y, lastCube.z + Cube.transform.localScale.z);
				GameObject newCube = Instantiate(Cube);
				newCube.transform.position = intPos;
				lastCube = newCube.transform.position;
				// pickupRand runs from 1 to collectableChance-1, so a pickup spawns on about 1 in
				// collectableChance-1 tiles, for example 1 in 9 when collectableChance is 10.
				pickupRand = UnityEngine.Random.Range(1,collectableChance);
				firstRun = false;
								

				if(pickupRand == 1) {
					GameObject newPickUp = Instantiate (Collectable);
					// The pickup is raised above the tile's position by its own y scale plus the
					// tile's z scale.
					newPickUp.transform.position = new Vector3(intPos.x , intPos.y+ Collectable.transform.localScale.y + Cube.transform.localScale.z, intPos.z);
				}
			}
		}



			
		


		if(directionRand == 2) { 

			if(firstRun == true) {
				lastCube = new Vector3((platformsize/2),2,(platformsize/2));
			}

			lengthRand = UnityEngine.Random.Range(1,straightChance);
			for(int x = 0 ; x < lengthRand; x++)
			{			
				
				// Same as the +z branch, but each tile steps along x.
				intPos= new Vector3 (lastCube.x + Cube.transform.localScale.z,  lastCube.y, lastCube.z);
				GameObject newCube = Instantiate(Cube);
				newCube.transform.position = intPos;
				lastCube = newCube.transform.position;
				pickupRand = UnityEngine.Random.Range(1,collectableChance);
				firstRun = false;	
				

				if(pickupRand == 1) {
					GameObject newPickUp = Instantiate (Collectable);
					newPickUp.transform.position = new Vector3(intPos.x , intPos.y+ Collectable.transform.localScale.y + Cube.transform.localScale.z, intPos.z);
				}
			}	
		}
	}

}
