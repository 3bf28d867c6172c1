/*
 * Drives a hopping enemy each physics step after BrainBegin, unless Seal is set. When Sky is clear
 * and Ground_y is nonzero, it marks itself airborne, fires a 波 wave owned by itself and pushes
 * upward with a force of 1400. Otherwise it drifts along Direction at 3 units per second. It then
 * turns Direction back inward at the map bounds.
 */
using UnityEngine;
public class Jump : MonoBehaviour
{
    void FixedUpdate()
    {
        if(GetComponent<Base>().BrainBegin) {
            if(!GetComponent<Base>().Seal) {
                
                if(!GetComponent<Base>().Sky&&GetComponent<Base>().Ground_y!=0) {
                    GetComponent<Base>().Sky=true;
                    GameObject wave=DataBase.DC.SpawnFx("波",transform.position,1);
                    wave.GetComponent<波>().shooter=gameObject;
                    wave.GetComponent<波>().Boom();
                    transform.GetComponent<Rigidbody2D>().AddForce(new Vector2(0,1400));
                }else {
                    transform.Translate(GetComponent<Base>().Direction*Time.deltaTime*3);
                }
                if(transform.position.x<DataBase.MapCenter.Left) {
                    GetComponent<Base>().Direction.x=1;
                    if(GetComponent<Rigidbody2D>()) {
                        // Past the left bound the x velocity is made positive so physics can't
                        // carry it further out. The right bound does the mirror image with a
                        // negative x velocity.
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
            }
        }
        
    }
}
