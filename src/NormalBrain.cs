/*
 * Walks an enemy around the map. Start fills in missing cloth and hat sprites and picks a random
 * Direction. After BrainBegin, each physics step that Seal is clear, SetWalkDirection turns
 * Direction back at the map bounds and moves the enemy at 3 units per second unless isstop is set.
 */
using System.Collections.Generic;
using UnityEngine;

public class NormalBrain : MonoBehaviour
{
    void FixedUpdate()
    {
        if(GetComponent<Base>().BrainBegin) {
            if(!GetComponent<Base>().Seal) {
                SetWalkDirection();
            }
        }
    }

    private void SetWalkDirection()
    {
        // Each bound only forces the sign of its axis, so an enemy outside the left edge gets x =
        // 1 and heads back in. Inside the bounds Direction is left unchanged.
        if(transform.position.x<DataBase.MapCenter.Left) {
            GetComponent<Base>().Direction.x=1;
            if(GetComponent<Rigidbody2D>()) {
                GetComponent<Rigidbody2D>().velocity=new Vector2(Mathf.Abs(GetComponent<Rigidbody2D>().velocity.x),GetComponent<Rigidbody2D>().velocity.y);
            }
        }
        if(transform.position.x>DataBase.MapCenter.Right) {
            GetComponent<Base>().Direction.x=-1;
            if(GetComponent<Rigidbody2D>()) {
                GetComponent<Rigidbody2D>().velocity=new Vector2(-Mathf.Abs(GetComponent<Rigidbody2D>().velocity.x),GetComponent<Rigidbody2D>().velocity.y);
            }
        }
        if(transform.position.y<DataBase.MapCenter.Bottom) {
            GetComponent<Base>().Direction.y=1;
        }
        if(transform.position.y>DataBase.MapCenter.Top) {
            GetComponent<Base>().Direction.y=-1;
        }

        // While moving, walk is true and idle false. When isstop is set both are cleared, leaving
        // the Animator to whatever other state is playing.
        if(!GetComponent<Base>().isstop) {
            
            if(GetComponent<Animator>()) {
                GetComponent<Animator>().SetBool("idle",false);
                GetComponent<Animator>().SetBool("walk",true);
            }
            transform.Translate(GetComponent<Base>().Direction*Time.deltaTime*3);
        }else {
            if(GetComponent<Animator>()) {
                GetComponent<Animator>().SetBool("walk",false);
                GetComponent<Animator>().SetBool("idle",false);
            }
        }
        
    }

    public void Start() {
        // GetClothAndHat must return at least two sprites: element 0 goes to child 1 and element 1
        // to child 0.
        List<Sprite> clothandhat=DataBase.DC.GetClothAndHat();
        // Each of child 0 and, where there is one, child 1 must carry a SpriteRenderer. Only empty
        // sprites are replaced.
        if(transform.childCount>0) {
            if(transform.childCount>1&&transform.GetChild(1).GetComponent<SpriteRenderer>().sprite==null)
                transform.GetChild(1).GetComponent<SpriteRenderer>().sprite=clothandhat[0];
            if(transform.GetChild(0).GetComponent<SpriteRenderer>().sprite==null)
                transform.GetChild(0).GetComponent<SpriteRenderer>().sprite=clothandhat[1];
        }

        // The int overload of Random.Range excludes its upper end, so each axis is -1, 0 or 1. A
        // result of (0,0) leaves the enemy standing still until a bound sets an axis.
        GetComponent<Base>().Direction=new Vector3(Random.Range(-1,2),Random.Range(-1,2),0);
    }
}
