/*
 * Checks small scene helpers: FixToTarget copying its target's pose, Dontde surviving a scene load
 * and destroying Tree objects, Replace swapping itself for a copy of another object, and RoadPoint
 * taking over the next point of a point it touches.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SceneObjectTests : World
{
    [Fact]
    public void FixToTargetFollowsItsTarget()
    {
        FixToTarget fix = Make<FixToTarget>();
        fix.target = new GameObject().transform;
        foreach (Vector3 v in new[] { new Vector3(1, 2, 3), new Vector3(-4, -1, 0) })
        {
            fix.target.position = v;
            fix.target.forward = v;
            Play(0.05f);
            Assert.True(fix.transform.position == v && fix.transform.forward == v.normalized);
        }
    }

    [Fact]
    public void DontdeStaysAndItsMenuRemovesTrees()
    {
        Dontde keep = Make<Dontde>();
        GameObject tree = new GameObject("Tree");
        Play(0.05f);
        SceneManager.LoadScene("Next");
        // The load destroys the plain Tree but keeps the Dontde object.
        Assert.True(keep != null && tree == null);
        new GameObject("Tree").transform.SetParent(new GameObject("Tree").transform);
        new GameObject("Bush");
        keep.SendMessage("DestroyTrees");
        // DestroyTrees removes both Tree objects, parent and child, but leaves Bush.
        Assert.True(GameObject.Find("Tree") == null && GameObject.Find("Bush") != null);
    }

    [Fact]
    public void ReplaceLeavesACopyInItsPlace()
    {
        Transform street = new GameObject().transform;
        street.position = new Vector3(5, 0, 0);
        GameObject spot = new GameObject();
        spot.SetActive(false);
        spot.transform.SetParent(street);
        spot.transform.position = new Vector3(7, 0, 1);
        spot.transform.rotation = Quaternion.Euler(0, 135, 0);
        spot.AddComponent<Replace>().replaceObj = new GameObject("House");
        // The spot is activated only after replaceObj is set, since Awake on an inactive object
        // waits for activation. The copy takes the spot's parent, world position and rotation, and
        // the spot is destroyed.
        spot.SetActive(true);
        Play(0.05f);
        Transform copy = street.GetChild(0);
        Assert.True(spot == null && street.childCount == 1 && copy.name == "House(Clone)" && copy.position == new Vector3(7, 0, 1));
        Assert.Equal(135, copy.eulerAngles.y, 3);
    }

    static RoadPoint Point(RoadPoint next = null)
    {
        RoadPoint p = Make<Collider>().gameObject.AddComponent<RoadPoint>();
        p.enabled = false;
        p.next = next;
        return p;
    }

    [Fact]
    public void RoadPointTakesTheNextOfThePointItTouches()
    {
        RoadPoint c = Point(), b = Point(c), a = Point();
        a.enabled = true;
        a.SendMessage("OnTriggerEnter", b.GetComponent<Collider>());
        Play(0.05f);
        // a, which has no next, touches b, takes b's next c, and then a and b are destroyed.
        // a.next stays readable because a destroyed Unity object only compares equal to null.
        Assert.True(a.next == c && a == null && b == null && c != null);
    }

    [Fact]
    public void RoadPointWithANextOrNoPointTouchedKeepsAll()
    {
        RoadPoint b = Point(), a = Point(b), c = Point(a);
        a.SendMessage("OnTriggerEnter", c.GetComponent<Collider>());
        b.SendMessage("OnTriggerEnter", Make<Collider>());
        Play(0.05f);
        // a already has a next, so touching c changes nothing; b touches a collider with no
        // RoadPoint, so nothing is destroyed.
        Assert.True(a.next == b && b.next == null && c != null);
    }
}
