/*
 * Switches a looping AudioSource between a calm clip (clip[0]) and a danger clip (clip[1]) based
 * on how many Enemy-tagged objects have entered this trigger. OnTriggerEnter lists each enemy and
 * switches to danger once more than three are listed. FixedUpdate drops destroyed entries and,
 * while three or fewer remain, requests the calm clip at most once every waitTime seconds. The
 * clip array needs at least two entries, and the object needs an AudioSource.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyAudio : MonoBehaviour {

    public AudioClip[] clip;
    public AudioClip currclip;
    AudioSource source;
    private static EnemyAudio instance;
    /// <summary>
    /// Only entries whose object was destroyed are removed, in EmptyMainList.
    /// </summary>
    List<GameObject> closeEnemy = new List<GameObject>();
    float lastCalmTime;
    public float waitTime =2;
    public static EnemyAudio Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new EnemyAudio();
            }
            return instance;
        }
    }


 
    void Start () {
        source = GetComponent<AudioSource>();
        source.clip = clip[0];
        currclip = clip[0];
        source.Play();
        lastCalmTime = Time.time;
	}

    /// <summary>
    /// Acts only while the source is playing and the clip differs, so repeated calls with the same
    /// clip do not restart it.
    /// </summary>
    public void ChangeClipDanger(AudioClip clip)
    {

        if(source.isPlaying)
        if (currclip != clip)
        {
            source.Stop();
            source.clip = clip;
            currclip = clip;
            source.Play();
        }
    }
	
    void EmptyMainList()
    {
        // Iterates backwards so RemoveAt does not shift entries that are still to be checked. A
        // destroyed Unity object compares equal to null here.
        for (int i = closeEnemy.Count - 1; i >= 0 ; i--)
            if(closeEnemy[i] == null)
            {
                closeEnemy.RemoveAt(i);
            }
    }

	void FixedUpdate () {
        EmptyMainList();
        if(closeEnemy.Count<=3)
        if (Time.time > lastCalmTime + waitTime)
        {
            lastCalmTime = Time.time;
            ChangeClipDanger(clip[0]);
        }
	}
    public void Check()
    {
        print("Script was destroyed");
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Enemy")
        {

            closeEnemy.Add(col.gameObject);
        }

        // The count is checked on every trigger entry, including colliders that are not enemies.
        if (closeEnemy.Count > 3)
        {
              ChangeClipDanger(clip[1]);
        }

    }
}
