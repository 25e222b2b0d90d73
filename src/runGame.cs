/*
 * Spawns segments from twenty prefabs, each 24 units further along negative x, ten at scene start
 * and then one every two seconds once GManager's Start flag is set. A shared tile/plusTile
 * stepping rule chooses each segment's prefab, and pos holds the x of the last one. While the game
 * runs it also adds score on each physics step and derives GManager's level and the BGM pitch from
 * that score.
 */
using UnityEngine;

public class runGame : MonoBehaviour
{
    /// <summary>
    /// Set on the first frame GManager reports Start, so the timer setup in Update runs only once.
    /// </summary>
    bool getTime;
    float startTime;

    AudioSource audioSource;

    float runLevel = 1f;

    /// <summary>
    /// X of the last spawned segment; starts at 0 and drops by 24 per spawn.
    /// </summary>
    float pos;
    const int posz = -1;
    /// <summary>
    /// tile is the 1-20 index of the next prefab; plusTile is the step added to it on each spawn.
    /// </summary>
    int tile;
    int plusTile;
    /// <summary>
    /// Seconds since the last spawn while the game runs.
    /// </summary>
    float time;

    /// <summary>
    /// Prefabs for tile indices 1 to 20, matched by number in newObject.
    /// </summary>
    [SerializeField] GameObject objects1;
    [SerializeField] GameObject objects2;
    [SerializeField] GameObject objects3;
    [SerializeField] GameObject objects4;
    [SerializeField] GameObject objects5;
    [SerializeField] GameObject objects6;
    [SerializeField] GameObject objects7;
    [SerializeField] GameObject objects8;
    [SerializeField] GameObject objects9;
    [SerializeField] GameObject objects10;
    [SerializeField] GameObject objects11;
    [SerializeField] GameObject objects12;
    [SerializeField] GameObject objects13;
    [SerializeField] GameObject objects14;
    [SerializeField] GameObject objects15;
    [SerializeField] GameObject objects16;
    [SerializeField] GameObject objects17;
    [SerializeField] GameObject objects18;
    [SerializeField] GameObject objects19;
    [SerializeField] GameObject objects20;
    // Start is called before the first frame update
    void Start(){

        audioSource = GameObject.Find("BGM Manager").GetComponent<AudioSource>();

        // Integer Random.Range excludes its upper bound, so the first tile is 1-19 and the first
        // step 1-8.
        tile = Random.Range(1, 20);

        plusTile = Random.Range(1, 9);
        // Prebuilds ten segments at x = -24, -48, ... -240 with the same stepping rule Update
        // uses.
        for(int i = 0;i < 10;i++){
            tile += plusTile;
            // A tile of exactly 20 is kept; above 20 it wraps to 1 and the step grows, e.g. tile
            // 18 with step 5 gives 23, so tile becomes 1 and step 6. A step past 10 is rerolled to
            // 1-8.
            if(tile > 20){
                tile = 1;
                plusTile++;
                if(plusTile > 10){
                    plusTile = Random.Range(1, 9);
                }
            }
            Debug.Log(tile.ToString() + " / " + plusTile.ToString());
            newObject(pos - 24f, tile);
            time = 0;
            pos -= 24f;
        }
    }

    private void FixedUpdate(){
        if(GManager.instance.Start){
            // Runs once per physics step, so the rate follows the fixed timestep: at 0.02 s that
            // is 200 points a second.
            GManager.instance.Score += 4;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(!getTime && GManager.instance.Start){
            getTime = true;
            startTime = Time.time;
            // Starting time above 2 makes the first running frame spawn a segment at once, then
            // one every two seconds.
            time = 100f;
        }

        if(GManager.instance.Start){
            // Score 12000 gives runLevel 1.2, which rounds to level 1.
            runLevel = 0.0001f * GManager.instance.Score;
            // Pitch reads the level left from the previous frame, since level is only reassigned
            // on the next line; level 2 gives pitch 1.03.
            audioSource.pitch = 1f + GManager.instance.level * 0.015f;

            GManager.instance.level = Mathf.RoundToInt(runLevel);

            time += Time.deltaTime;
            if(time > 2f){
                tile += plusTile;
                if(tile > 20){
                    tile = 1;
                    plusTile++;
                    if(plusTile > 10){
                        plusTile = Random.Range(1, 9);
                    }
                }
                Debug.Log(tile.ToString() + " / " + plusTile.ToString());
                newObject(pos - 24f, tile);
                time = 0;
                pos -= 24f;
            }
        }
    }

    /// <summary>
    /// Places prefab number objNum at (position, -4, -1) with no rotation; numbers outside 1-20
    /// spawn nothing.
    /// </summary>
    void newObject(float position, int objNum){

        switch(objNum){
            case 1:
            Instantiate(objects1, new Vector3(position, -4f, posz), Quaternion.identity);
            break;

            case 2:
            Instantiate(objects2, new Vector3(position, -4f, posz), Quaternion.identity);
            break;

            case 3:
            Instantiate(objects3, new Vector3(position, -4f, posz), Quaternion.identity);
            break;

            case 4:
            Instantiate(objects4, new Vector3(position, -4f, posz), Quaternion.identity);
            break;

            case 5:
            Instantiate(objects5, new Vector3(position, -4f, posz), Quaternion.identity);
            break;

            case 6:
            Instantiate(objects6, new Vector3(position, -4f, posz), Quaternion.identity);
            break;

            case 7:
            Instantiate(objects7, new Vector3(position, -4f, posz), Quaternion.identity);
            break;

            case 8:
            Instantiate(objects8, new Vector3(position, -4f, posz), Quaternion.identity);
            break;

            case 9:
            Instantiate(objects9, new Vector3(position, -4f, posz), Quaternion.identity);
            break;

            case 10:
            Instantiate(objects10, new Vector3(position, -4f, posz), Quaternion.identity);
            break;

            case 11:
            Instantiate(objects11, new Vector3(position, -4f, posz), Quaternion.identity);
            break;

            case 12:
            Instantiate(objects12, new Vector3(position, -4f, posz), Quaternion.identity);
            break;

            case 13:
            Instantiate(objects13, new Vector3(position, -4f, posz), Quaternion.identity);
            break;

            case 14:
            Instantiate(objects14, new Vector3(position, -4f, posz), Quaternion.identity);
            break;

            case 15:
            Instantiate(objects15, new Vector3(position, -4f, posz), Quaternion.identity);
            break;

            case 16:
            Instantiate(objects16, new Vector3(position, -4f, posz), Quaternion.identity);
            break;

            case 17:
            Instantiate(objects17, new Vector3(position, -4f, posz), Quaternion.identity);
            break;

            case 18:
            Instantiate(objects18, new Vector3(position, -4f, posz), Quaternion.identity);
            break;

            case 19:
            Instantiate(objects19, new Vector3(position, -4f, posz), Quaternion.identity);
            break;

            case 20:
            Instantiate(objects20, new Vector3(position, -4f, posz), Quaternion.identity);
            break;  
        }
    }
}
