// Does the engine's part for the game's scripts: builds the level's objects, calls Awake, Start and
// Update, and presses the buttons. Usage: dotnet run --project example -- [level] [skin]
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// The prefs are saved before the scene is built and Awake and Start are sent, in that order,
    /// so whatever those calls read from PlayerPrefs is already stored.
    /// </summary>
    public static void Main(string[] args)
    {
        // Saved as the menu scenes would have.
        PlayerPrefs.SetInt("level", args.Length > 0 ? int.Parse(args[0]) : 1);
        PlayerPrefs.SetInt("Bike", args.Length > 1 ? int.Parse(args[1]) : 0);
        PlayerPrefs.SetFloat("Sounds", 0.8f);

        GameManager game = BuildScene();
        game.gameObject.SendMessage("Awake");
        game.gameObject.SendMessage("Start");
        // Read after Start, so the position logged below is where Start left the crocodile, not
        // where it was built.
        Transform crocodile = game.crocodileModel.transform;
        Debug.Log("Objective: " + game.objectivePanel.transform.GetChild(0).GetComponent<Text>().text);
        Debug.Log("Crocodile: " + crocodile.GetChild(0).GetComponent<SkinnedMeshRenderer>().material.name + " at " + crocodile.position);
        game.SetActiveFalse(game.objectivePanel);

        // Ends on a win or when no people and no vehicles are left, so a level that sets up
        // neither does not loop forever. Each pass makes one kill, people first.
        while (!game.successPanel.activeSelf && (GameManager.instance.target > 0 || GameManager.instance.bikes > 0))
        {
            if (GameManager.instance.target > 0)
            {
                Kill(null);
            }
            else
            {
                // Once Kill destroys the quad bike, it compares equal to null. So with two
                // vehicles, as on level 10, the first pass takes the quad bike and the next the
                // jet ski.
                Kill(game.quadBike != null && game.quadBike.activeSelf ? game.quadBike : game.jetSki);
            }
            Debug.Log("Left to kill: " + game.killText.text);
        }
        Debug.Log("Level won: " + game.successPanel.activeSelf + ", coins: " + PlayerPrefs.GetInt("Coins"));

        game.PauseBtn();
        game.ResumeBtn();
        game.NextLevel();
        Debug.Log("Saved level: " + PlayerPrefs.GetInt("level"));

        RotateAround orbit = OrbitCamera(crocodile);
        // With no frame loop, each Update sees this fixed step, and the four frames below make one
        // simulated second.
        Time.deltaTime = 0.25f;
        for (int frame = 0; frame < 4; frame++)
        {
            orbit.gameObject.SendMessage("Update");
            Debug.Log("Camera at " + orbit.transform.position);
        }
        RotateAround.Ins_rotateCame.ResetValue();
        orbit.gameObject.SendMessage("Update");
        Debug.Log("Camera after ResetValue at " + orbit.transform.position);
    }

    // Builds the objects that the level's scene holds and fills GameManager's fields as the
    // inspector would.
    public static GameManager BuildScene()
    {
        GameManager game = new GameObject("GameManager").AddComponent<GameManager>();
        game.crocodileModel = new GameObject("Crocodile");
        // Body must stay the first child, because Main and the tests reach the renderer through
        // GetChild(0).
        Child(game.crocodileModel, "Body").AddComponent<SkinnedMeshRenderer>().material = new Material { name = "Default skin" };
        game.crocodileMaterials = new Material[6];
        for (int i = 0; i < 6; i++)
        {
            game.crocodileMaterials[i] = new Material { name = "Skin " + i };
        }
        game.levels = new GameObject[10];
        for (int i = 0; i < 10; i++)
        {
            game.levels[i] = Inactive("Level " + (i + 1));
            Transform spawn = Child(game.levels[i], "Spawn point").transform;
            // The spawn points differ per level, so a test can tell which one the crocodile took:
            // level 2 (i = 1) gives (20, 0, 5) and a 60 degree turn about y.
            spawn.position = new Vector3(10 * (i + 1), 0, 5);
            spawn.rotation = Quaternion.AngleAxis(30 * (i + 1), new Vector3(0, 1, 0));
        }
        game.quadBike = Inactive("Quad bike");
        game.jetSki = Inactive("Jet ski");
        game.objectivePanel = new GameObject("Objective panel");
        Child(game.objectivePanel, "Objective").AddComponent<Text>();
        game.killText = new GameObject("Kill text").AddComponent<Text>();
        game.pausePanel = Inactive("Pause panel");
        game.successPanel = Inactive("Success panel");
        game.bgmusic = new GameObject("Music").AddComponent<AudioSource>();
        return game;
    }

    // What the game's other scripts do on a kill: a person when vehicle is null, else the vehicle.
    public static void Kill(GameObject vehicle)
    {
        if (vehicle == null)
        {
            GameManager.instance.target--;
        }
        else
        {
            Object.Destroy(vehicle);
            GameManager.instance.bikes--;
        }
        // The flag is raised before Update is sent, and exactly one Update follows each kill, as
        // one frame would.
        GameManager.instance.Status_check = true;
        GameManager.instance.gameObject.SendMessage("Update");
    }

    // A camera five units behind target, orbiting it from its first frame.
    public static RotateAround OrbitCamera(Transform target)
    {
        RotateAround orbit = new GameObject("Camera").AddComponent<RotateAround>();
        orbit.target = target;
        // Set before Start is sent, so Start finds the camera five units back along negative z. A
        // target at (10, 0, 5) puts it at (10, 0, 0).
        orbit.transform.position = target.position + new Vector3(0, 0, -5);
        orbit.gameObject.SendMessage("Start");
        return orbit;
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        return child;
    }

    static GameObject Inactive(string name)
    {
        GameObject inactive = new GameObject(name);
        inactive.SetActive(false);
        return inactive;
    }
}
