/*
 * Glides the bird toward BirdJump while UIManager.PressOK is false, then swaps to BirdJump's
 * image. After the press it flies toward PosBird and deactivates itself. The static checkOK marks
 * the perched state.
 */
using UnityEngine;
using UnityEngine.UI;

public class BirdFlyScript : MonoBehaviour
{

    public GameObject BirdJump;
    public GameObject PosBird;
    public static bool checkOK;

    public Animator anim;
    float speed = 0.5f;
    // Start is called before the first frame update
    void Start()
    {
        // The perched image stays hidden until the bird arrives.
        BirdJump.GetComponent<Image>().enabled = false;

    }

    // Update is called once per frame
    void Update()
    {
        if (!UIManager.PressOK)
        {
            OnMenu();
        }

        if (UIManager.PressOK)
        {
            OutMenu();
        }
    }

    void OnMenu()
    {
        float distance = Vector3.Distance(this.transform.position, BirdJump.transform.position);

        // The vector is not normalised, so each step shrinks with the distance left: at speed 0.5
        // a second covers about half the remaining gap, so the bird only ever approaches the
        // perch, which is why the 0.1 threshold is needed.
        Vector3 toDir = (BirdJump.transform.position - gameObject.transform.position);
        transform.Translate(toDir * speed * Time.deltaTime);
        if (distance < 0.1f)
        {
            checkOK = true;
            BirdJump.GetComponent<Image>().enabled = true;
            gameObject.GetComponent<Image>().enabled = false;
        }

    }

    void OutMenu()
    {
        gameObject.GetComponent<Image>().enabled = true;
        BirdJump.GetComponent<Image>().enabled = false;

        // This code never moves BirdJump, so this step is a fixed velocity.
        Vector3 toDir = (PosBird.transform.position - BirdJump.transform.position);
        transform.Translate(toDir * speed * Time.deltaTime);
        if (this.transform.position.x < -4.5f)
        {
            gameObject.SetActive(false);
            checkOK = false;
        }
    }
}
