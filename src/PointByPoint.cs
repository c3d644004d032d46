/*
 * Reveals a row of sprites one at a time at a fixed interval, then hides them all on the following
 * tick and starts over. When none are assigned in the inspector, the child UISprites are collected
 * and sorted by name so the order follows their names. Sprites are not hidden before the first
 * cycle, only after each full pass.
 */
using UnityEngine;
using System.Collections.Generic;
//点等间隔出现/消失
public class PointByPoint : MonoBehaviour {
    public float oneTime=0.4f;
    private float delayTime;
    public List<UISprite> sprites=new List<UISprite>();
    private int index;
	// Use this for initialization
	void Start () {
	    if(sprites.Count<=0)
        {
            UISprite[] Usprites= transform.GetComponentsInChildren<UISprite>();
            foreach (var item in Usprites)
            {
                sprites.Add(item);
            }
            sprites.Sort((x, y) => x.name.CompareTo(y.name));
        }
	}

    //初始全部为false
    private void InitAllSprite()
    {
        foreach (var sprite in sprites)
        {
            sprite.gameObject.SetActive(false);
        }
    }
	// Update is called once per frame
	void Update () {
	    // delayTime must exceed oneTime before a step happens, and each step resets it to zero,
	    // discarding any overshoot.
	    if(delayTime<=oneTime)
        {
            delayTime += Time.deltaTime;
        }
        else
        {
            delayTime = 0;
            if(index>=sprites.Count)
            {
                index = 0;
                InitAllSprite();
            }
            else
            {
                sprites[index].gameObject.SetActive(true);
                index++;
            }
        }
	}
}
