/*
 * Once at start, sets the camera's orthographic size to 384 and removes this component.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class TodoCameraFixedWidth : MonoBehaviour
{
  private Camera m_camera;

  void Awake()
  {
    m_camera = camera;
  }

  protected void Start()
  {
    if (m_camera == null) {
      return;
    }

    float closeupWidth = 864.0f;
    float screenAspect = (float)Screen.width / Screen.height;
    if ( screenAspect <= 1.5f ) {
      closeupWidth = 864.0f;
    } else {
      // Above 3:2, the width scales from a 576 height: 1920x1080 gives 576/1080*1920 = 1024.
      closeupWidth = 576.0f / Screen.height * Screen.width;
    }

    // 半分に
    closeupWidth = closeupWidth / 2;

    m_camera.orthographicSize = DemoVar.OrthographicSize;

    Destroy(this);
  }
}
