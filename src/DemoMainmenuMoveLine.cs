/*
 * Scrolls four line objects endlessly, two to the right and two to the left, each at 300 units per
 * second along its own x axis. Start looks them up once. Update moves each line by the frame's
 * share of that speed and wraps it when it leaves its band.
 */
using UnityEngine;

public class DemoMainmenuMoveLine : MonoBehaviour {

    private GameObject[] obj = new GameObject[4];
	
    void Start () 
    {
        obj[0] = Game.obj("LineEffect/line01");
        obj[1] = Game.obj("LineEffect/line02");
        obj[2] = Game.obj("LineEffect/line03");
        obj[3] = Game.obj("LineEffect/line04");
	}

    void Update () 
    {
        obj[0].transform.Translate(new Vector3(300 * Time.deltaTime, 0, 0));
        if (obj[0].transform.localPosition.x > 1500)
        {
            Vector3 position = obj[0].transform.localPosition;
            position.x -= 3000;
            obj[0].transform.localPosition = position;
        }

        obj[1].transform.Translate(new Vector3(300 * Time.deltaTime, 0, 0));
        if (obj[1].transform.localPosition.x > 1500)
        {
            Vector3 position = obj[1].transform.localPosition;
            position.x -= 3000;
            obj[1].transform.localPosition = position;
        }

        // Wrapping by 3000, twice the 1500 limit, keeps each line between -1500 and 1500. For
        // example, a line that reaches -1510 reappears at 1490.
        obj[2].transform.Translate(new Vector3(-300 * Time.deltaTime, 0, 0));
        if (obj[2].transform.localPosition.x < -1500)
        {
            Vector3 position = obj[2].transform.localPosition;
            position.x += 3000;
            obj[2].transform.localPosition = position;
        }

        obj[3].transform.Translate(new Vector3(-300 * Time.deltaTime, 0, 0));
        if (obj[3].transform.localPosition.x < -1500)
        {
            Vector3 position = obj[3].transform.localPosition;
            position.x += 3000;
            obj[3].transform.localPosition = position;
        }
	}
}
