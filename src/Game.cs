/*
 * Static helpers shared by the scenes: find objects by name, hide and show them by shifting local
 * x far off, start iTween moves and rotations, drive legacy Animation clips and name the collider
 * under a tap. The touch helpers read this frame's input, checking Input.touches first and then
 * the left mouse button, so they work on a device and in the editor alike.
 */
using UnityEngine;
using System.Collections;

public class Game : MonoBehaviour {

  public static string screen_now = string.Empty;

  /// <summary>
  /// Stores the name in screen_now, then maps "Logo" to 0, "Demo" to 1 and any other name to 99.
  /// </summary>
  public static int get_scenes_id(string name)
  {
    screen_now = name;
    if(name == "Logo"){
      return 0;
    }
    else if(name == "Demo"){
      return 1;
    }
    else {
      return 99;
    }
  }

  public static Texture2D get_sp(string name)
  {
    return Resources.Load(name, typeof(Texture2D)) as Texture2D;
  }

  /// <summary>
  /// GameObject.Find returns only active objects, so the named object must be active and carry an
  /// AudioSource; the source is returned for the caller to stop or poll.
  /// </summary>
  public static AudioSource play_sound(string name)
  {
    AudioSource source = obj(name).audio;
    source.Play();
    return source;
  }

  public static GameObject obj(string name)
  {
    return GameObject.Find(name);
  }

  /// <summary>
  /// Hides by adding 5000 to local x; the x &lt; 2000 guard keeps a second call from pushing it
  /// further. Example: x 100 becomes 5100, and obj_on brings it back to 100.
  /// </summary>
  public static void obj_off(string name)
  {
    if (GameObject.Find(name).transform.localPosition.x < 2000){
      GameObject.Find(name).transform.localPosition = new Vector3(GameObject.Find(name).transform.localPosition.x+5000
                                                            , GameObject.Find(name).transform.localPosition.y
                                                            , GameObject.Find(name).transform.localPosition.z);
    }
  }

  public static void obj_off(GameObject obj)
  {
    if (obj.transform.localPosition.x < 2000){
      obj.transform.localPosition = new Vector3(obj.transform.localPosition.x+5000
                                                            , obj.transform.localPosition.y
                                                            , obj.transform.localPosition.z);
    }
  }

  /// <summary>
  /// Undoes obj_off only above x 4000, so an object left between 2000 and 4000 is moved by neither
  /// method.
  /// </summary>
  public static void obj_on(string name)
  {
    if (GameObject.Find(name).transform.localPosition.x > 4000){
      GameObject.Find(name).transform.localPosition = new Vector3(GameObject.Find(name).transform.localPosition.x-5000
                                                            , GameObject.Find(name).transform.localPosition.y
                                                            , GameObject.Find(name).transform.localPosition.z);
    }
  }

  public static void obj_on(GameObject obj)
  {
    if (obj.transform.localPosition.x > 4000){
      obj.transform.localPosition = new Vector3(obj.transform.localPosition.x-5000
                                                            , obj.transform.localPosition.y
                                                            , obj.transform.localPosition.z);
    }
  }

  /// <summary>
  /// Linear move to (x, y, z) over time seconds with no delay; when it finishes, iTween calls the
  /// method named end_function on obj.
  /// </summary>
  public static void move_to(GameObject obj, float time, float x, float y, float z, string end_function)
  {
    Hashtable args = new Hashtable();
    args.Add("easeType",iTween.EaseType.linear);
    args.Add("time", time);
    args.Add("delay", 0f);
    args.Add("loopType", "none");
    args.Add("oncomplete", end_function);
    args.Add("oncompletetarget",obj);
    args.Add("x",x);//移動後のx座標
    args.Add("y",y);//移動後のy座標
    args.Add("z",z);//移動後のz座標
    iTween.MoveTo(obj, args);
  }

  public static void destroy_component(GameObject obj, string script_name)
  {
    if (obj.GetComponent(script_name) != null) {
      Destroy(obj.GetComponent(script_name));
    }
  }

  public static void play_anim(GameObject obj, string clip_name)
  {
    obj.animation.Play(clip_name);
  }

  /// <summary>
  /// Shows the clip's first frame and stops: enabling the state at time 0 lets Sample apply that
  /// pose, and disabling it before Stop keeps the object at that pose.
  /// </summary>
  public static void stop_anim(GameObject obj, string clip_name)
  {
    obj.animation[clip_name].time = 0.0f;
    obj.animation[clip_name].enabled = true;
    obj.animation.Sample(); // apply animation at time = 0.0f locally
    obj.animation[clip_name].enabled = false;
    obj.animation.Stop();
  }

  /// <summary>
  /// Name of the collider hit by a touch that began or a left click pressed this frame, else an
  /// empty string; a touch whose ray hits nothing lets the loop try the next one.
  /// </summary>
  public static string get_touch_began(){
    foreach(Touch touch in Input.touches){
      if(touch.phase == TouchPhase.Began){
        Ray ray = Camera.main.ScreenPointToRay(touch.position);
        RaycastHit hit;
        if(Physics.Raycast(ray, out hit)){
          return (hit.collider).name;
        }
      }
    }
    if(Input.GetMouseButtonDown(0)){
            Ray ray_mouse = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit_mouse;
            if(Physics.Raycast(ray_mouse, out hit_mouse)){
        return (hit_mouse.collider).name;
            }
    }
    return string.Empty;
  }

  /// <summary>
  /// World point of the first touch in any phase, or of the held mouse, at depth 0 from the camera;
  /// (0, 0, 0) when there is no input.
  /// </summary>
  public static UnityEngine.Vector3 GetTouchPosition()
  {
    Vector3 dVec = new Vector3(0.0f, 0.0f, 0.0f);

    foreach( Touch t in Input.touches )
    {
      dVec = new Vector3( t.position.x, t.position.y, 0.0f );
      //タッチされた位置をワールド座標に変換して返却
      return Camera.main.ScreenToWorldPoint( dVec );
    }

    if( Input.GetMouseButton( 0 ) )
    {
      dVec = new Vector3( Input.mousePosition.x, Input.mousePosition.y, 0.0f);
      //タッチされた位置をワールド座標に変換して返却
      return Camera.main.ScreenToWorldPoint( dVec );
    }
    return dVec;
  }

  /// <summary>
  /// Only a Moved touch counts here, but a held mouse button counts even when the mouse is still.
  /// </summary>
  public static UnityEngine.Vector3 get_touch_move()
  {
    foreach( Touch t in Input.touches )
    {
      if( t.phase == TouchPhase.Moved )
      {
        Vector3 dVec = new Vector3( t.position.x, t.position.y, 0.0f);
        //タッチされた位置をワールド座標に変換して返却
        return Camera.main.ScreenToWorldPoint( dVec );
      }
    }

    if( Input.GetMouseButton( 0 ) )
    {
      Vector3 dVec = new Vector3( Input.mousePosition.x, Input.mousePosition.y, 0.0f);
      //タッチされた位置をワールド座標に変換して返却
      return Camera.main.ScreenToWorldPoint( dVec );
    }
    return new Vector3( 0.0f, 0.0f, 0.0f );
  }

  /// <summary>
  /// As get_touch_began, but for a touch that ended or a button released this frame.
  /// </summary>
  public static string get_touch(){
    foreach(Touch touch in Input.touches){
      if(touch.phase == TouchPhase.Ended){
        Ray ray = Camera.main.ScreenPointToRay(touch.position);
        RaycastHit hit;
        if(Physics.Raycast(ray, out hit)){
          return (hit.collider).name;
        }
      }
    }
    if(Input.GetMouseButtonUp(0)){
            Ray ray_mouse = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit_mouse;
            if(Physics.Raycast(ray_mouse, out hit_mouse)){
        return (hit_mouse.collider).name;
            }
    }
    return string.Empty;
  }


  public static  void set_angel(GameObject obj, Vector3 angles)
  {
    obj.transform.localEulerAngles = angles;
  }

  public static  void rotate_to(GameObject obj, Vector3 angles)
  {
    iTween.RotateTo(obj, iTween.Hash("rotation", angles, "easetype", iTween.EaseType.easeInOutSine, "time", 0.5f));
  }

  /// <summary>
  /// The search includes obj itself and skips inactive objects; objects hidden by obj_off stay
  /// active, so they are still found.
  /// </summary>
  public static GameObject get_child_with_name( GameObject obj, string name )
  {
    foreach( Transform child in obj.GetComponentsInChildren<Transform>() )
    {
      if( child.name == name )
      {
        return child.gameObject;
      }
    }
    return null;
  }
}
