/*
 * Keeps this effect object placed relative to run_chan (the first child of the object named
 * "_Character Manager") every frame. GManager.instance.Stage picks one placement mode per frame.
 * In the three special stages the effect waits 100 units behind run_chan on z until Start is true
 * or level reaches 3, then pins z and trails run_chan by 25 on x. Any other stage only trails by
 * 13 on x. In the special stages, death deactivates the object.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class Particle : MonoBehaviour
{
    [SerializeField]
    private ParticleSystem Speed;

    [SerializeField]
    private float speed = 1.0f;

    private GameObject CManager;
    private GameObject run_chan;
    private List<ParticleSystem> _particleSystems;

    // Start is called before the first frame update
    void Start()
    {
        // If no object has this name, or it has no children, the next line throws and run_chan
        // stays unset.
        CManager = GameObject.Find("_Character Manager");
        run_chan = CManager.transform.GetChild(0).gameObject;
        if (GManager.instance.Stage == 999 || GManager.instance.Stage == 9999 )
        {
            _particleSystems = Speed.GetComponentsInChildren<ParticleSystem>().ToList();
        }
     }


    // Update is called once per frame
    void Update()
    {
        if (GManager.instance.Stage == 999)//도깨비
        {
            MoveParticle(1);
        }

        if (GManager.instance.Stage == 9999)//닌자
        {
            MoveParticle(0);
        }

        if (GManager.instance.Stage == 99999)//원숭이
        {
            MoveParticle(3);
        }

        // Any other stage value, including 0, uses mode 2; exactly one branch runs per frame
        // because the special values differ.
        if (GManager.instance.Stage != 999 && GManager.instance.Stage != 9999 && GManager.instance.Stage != 99999)//정상
        {
            MoveParticle(2);
        }
    }

    /// <summary>
    /// Works on a copy of the position and writes it back once at the end, so axes the mode leaves
    /// alone keep their current values.
    /// </summary>
    void MoveParticle(int mode)
    {
        Transform Here = this.transform;
        Vector3 position = Here.position;
        if (mode == 0)
        {
            if (GManager.instance.Start == false)
            {
                position.z = run_chan.transform.position.z - 100f;//Z값 고정
            }
            else
            {
                position.z = 5f;//Z값 고정
                position.y = 5f;//Y값 고정
                position.x = run_chan.transform.position.x - 25f;
            }
        }

        if (mode == 1)
        {
            // Mode 1 switches on level instead of Start: it waits behind below level 3 and trails
            // on x from level 3 on.
            if (GManager.instance.level < 3)
            {
                position.z = run_chan.transform.position.z - 100f;//Z값 고정
            }
            else
            {
                position.z = 0f;//Z값 고정
                position.x = run_chan.transform.position.x - 25f;
            }

        }

        if (mode == 2 && GManager.instance.Death == false)//정상
        {
            // Once Death is true the effect stops following and stays where it was.
            position.x = run_chan.transform.position.x - 13f;
        }

        if(mode == 3)//원숭이
        {

            if (GManager.instance.Start == false)
            {
                position.z = run_chan.transform.position.z - 100f;//Z값 고정
            }
            else
            {
                position.z = 0f;//Z값 고정
                position.y = 0f;//Y값 고정
                position.x = run_chan.transform.position.x - 25f;
            }

        }


        Here.position = position;


        if (GManager.instance.Stage == 999 || GManager.instance.Stage == 9999 || GManager.instance.Stage == 99999)
        {
            // For example, level 3 gives 3 and level 1 gives -1.
            speed = GManager.instance.level * 2 - 3;
            if (GManager.instance.Death == true)
            {
                // A deactivated object no longer gets Update, so it stays hidden until something
                // re-enables it.
                this.gameObject.SetActive(false);
            }
        }
    }
}
