/*
 * Runs an endless jetpack mode. At start it attaches a jetpack prefab to the player's neck bone.
 * Once GManager.instance.Start is set, each frame raises Score, derives the difficulty level from
 * it and raises the background music pitch with that level. About once a second it steps an index
 * through twenty serialized segment prefabs and places the chosen one 72 units further along the
 * negative x axis. Update drives all of this through shared GManager state, and newObject only
 * turns an index into an instantiation.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class JetPackGame : MonoBehaviour
{
    /// <summary>
    /// Marks the first frame on which GManager.instance.Start was seen, so the setup block in
    /// Update runs once.
    /// </summary>
    private bool getTime;
    private float startTime;

    private AudioSource audioSource;

    /// <summary>
    /// X offset for the next segment. It starts at 0 and drops by 72 per spawn, so segments land at
    /// x = -24, -96, -168 and so on.
    /// </summary>
    private float pos;
    private const int posz = -1;
    /// <summary>
    /// Index 1..20 of the next segment prefab; plusTile is the step added to it on each spawn.
    /// </summary>
    private int tile;
    private int plusTile;
    private float time;
    [SerializeField] private GameObject objects1;
    [SerializeField] private GameObject objects2;
    [SerializeField] private GameObject objects3;
    [SerializeField] private GameObject objects4;
    [SerializeField] private GameObject objects5;
    [SerializeField] private GameObject objects6;
    [SerializeField] private GameObject objects7;
    [SerializeField] private GameObject objects8;
    [SerializeField] private GameObject objects9;
    [SerializeField] private GameObject objects10;
    [SerializeField] private GameObject objects11;
    [SerializeField] private GameObject objects12;
    [SerializeField] private GameObject objects13;
    [SerializeField] private GameObject objects14;
    [SerializeField] private GameObject objects15;
    [SerializeField] private GameObject objects16;
    [SerializeField] private GameObject objects17;
    [SerializeField] private GameObject objects18;
    [SerializeField] private GameObject objects19;
    [SerializeField] private GameObject objects20;
    [SerializeField] private GameObject JetPack;

    private GameObject Obj;
    private GameObject PlayerBone;

    /// <summary>
    /// Score scaled by 0.0001, before rounding into GManager.instance.level.
    /// </summary>
    private float runLevel = 1f;
    void Start()
    {
        audioSource = GameObject.Find("BGM Manager").GetComponent<AudioSource>();
        // The rig-prefixed bone name is tried first, then plain "neck". If neither exists,
        // PlayerBone stays null and the parenting line below throws a NullReferenceException.
        PlayerBone = GameObject.Find("mixamorig:Neck");

        if (PlayerBone == null)
        {
            PlayerBone = GameObject.Find("neck");
        }

        Obj = Instantiate(JetPack);

        // The position is set in world space before parenting, and assigning transform.parent
        // keeps the world position, so the jetpack keeps this offset from the bone's pose at that
        // moment.
        Obj.transform.position = new Vector3(0, -3.3f, -0.7f);
        Obj.transform.parent = PlayerBone.transform;

        // Random.Range with int arguments excludes the maximum, so the first tile is 1 to 19 and
        // the first step is 1 to 8.
        tile = Random.Range(1, 20);
        plusTile = Random.Range(1, 9);
    }
    void Update()
    {
        if (!getTime && GManager.instance.Start)
        {
            getTime = true;
            startTime = Time.time;
            // Starting at 100 puts the timer past the 1 second threshold below, so the first
            // segment spawns on this same frame.
            time = 100;
        }

        if (GManager.instance.Start)
        {
            GManager.instance.cheat = true;
            
            runLevel = 0.0001f * GManager.instance.Score;
            // The pitch uses the level from the previous frame, because level is only updated on
            // the next line; level 10 gives pitch 1.15.
            audioSource.pitch = 1 + GManager.instance.level * 0.015f;

            // Example: Score 34000 gives runLevel 3.4, which rounds to level 3.
            GManager.instance.level = Mathf.RoundToInt(runLevel);

            // CeilToInt adds at least 1 point on any frame with positive deltaTime, so the gain
            // depends on frame rate: at 60 fps, 80 × 0.0167 ≈ 1.33 rounds up to 2, about 120
            // points a second.
            GManager.instance.Score += Mathf.CeilToInt(80 * Time.deltaTime);

            time += Time.deltaTime;

            if (time > 1)
            {
                // Example: tile 5 with plusTile 7 goes to 12, then 19, then 26. 26 is over 20, so
                // tile resets to 1 (no remainder is carried) and plusTile becomes 8. A tile of
                // exactly 20 is kept.
                tile += plusTile;

                if (tile > 20)
                {
                    tile = 1;
                    plusTile += 1;

                    if (plusTile > 10)
                    {
                        // Once the step passes 10 it is re-rolled to a value from 1 to 8.
                        plusTile = Random.Range(1, 9);
                    }
                }

                Debug.Log(tile.ToString() + " / " + plusTile.ToString());
                // The segment goes 24 units behind pos, and pos then moves 72, so consecutive
                // segments are 72 units apart.
                newObject(pos - 24, tile);
                // Resetting to 0 instead of subtracting 1 drops any time beyond the second.
                time = 0;
                pos -= 72;
            }
        }
    }

    /// <summary>
    /// Instantiates objectsN for objNum N at (position, -4, -1) with no rotation. Values outside
    /// 1..20 match no case and spawn nothing.
    /// </summary>
    private void newObject(float position, int objNum)
    {
        switch (objNum)
        {
            case 1:
                Instantiate(objects1, new Vector3(position, -4, posz), Quaternion.identity);
                break;

            case 2:
                Instantiate(objects2, new Vector3(position, -4, posz), Quaternion.identity);
                break;

            case 3:
                Instantiate(objects3, new Vector3(position, -4, posz), Quaternion.identity);
                break;

            case 4:
                Instantiate(objects4, new Vector3(position, -4, posz), Quaternion.identity);
                break;

            case 5:
                Instantiate(objects5, new Vector3(position, -4, posz), Quaternion.identity);
                break;

            case 6:
                Instantiate(objects6, new Vector3(position, -4, posz), Quaternion.identity);
                break;

            case 7:
                Instantiate(objects7, new Vector3(position, -4, posz), Quaternion.identity);
                break;

            case 8:
                Instantiate(objects8, new Vector3(position, -4, posz), Quaternion.identity);
                break;

            case 9:
                Instantiate(objects9, new Vector3(position, -4, posz), Quaternion.identity);
                break;


            case 10:
                Instantiate(objects10, new Vector3(position, -4, posz), Quaternion.identity);
                break;

            case 11:
                Instantiate(objects11, new Vector3(position, -4, posz), Quaternion.identity);
                break;

            case 12:
                Instantiate(objects12, new Vector3(position, -4, posz), Quaternion.identity);
                break;

            case 13:
                Instantiate(objects13, new Vector3(position, -4, posz), Quaternion.identity);
                break;

            case 14:
                Instantiate(objects14, new Vector3(position, -4, posz), Quaternion.identity);
                break;

            case 15:
                Instantiate(objects15, new Vector3(position, -4, posz), Quaternion.identity);
                break;

            case 16:
                Instantiate(objects16, new Vector3(position, -4, posz), Quaternion.identity);
                break;

            case 17:
                Instantiate(objects17, new Vector3(position, -4, posz), Quaternion.identity);
                break;

            case 18:
                Instantiate(objects18, new Vector3(position, -4, posz), Quaternion.identity);
                break;

            case 19:
                Instantiate(objects19, new Vector3(position, -4, posz), Quaternion.identity);
                break;

            case 20:
                Instantiate(objects20, new Vector3(position, -4, posz), Quaternion.identity);
                break;
        }
    }
}
