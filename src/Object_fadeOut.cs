/*
 * Fades the material's alpha by 1/fadeSpeed per second, 0 counting as 1, then removes this
 * component; from full opacity the default 3 takes three seconds.
 */
using UnityEngine;

public class Object_fadeOut : MonoBehaviour
{
  public int fadeSpeed = 3;

  private bool isDone;
  private Color matCol;
  private Color newColor;
  private float alfa;

  void Start ()
  {
    isDone = false;
    matCol = renderer.material.color;
    alfa = 0;
  }

  void Update ()
  {
    if( !isDone ){
      alfa = renderer.material.color.a - Time.deltaTime / ( (fadeSpeed==0)?1:fadeSpeed );
      newColor = new Color( matCol.r, matCol.g, matCol.b, alfa );
      renderer.material.SetColor( "_Color", newColor);
      isDone = alfa <= 0;
    }else{
      Destroy(this);
    }
  }
}
