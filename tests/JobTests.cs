/*
 * Tests that play the whole game in process through Game.Act, then check the loaded objects and
 * their components in Host.objects. Each test first resets with Game.Start, either directly or
 * through Play, which seeds Random with 7 and waits six seconds so SampleScene is loaded. Objects
 * are looked up by name with Named, and the Act helper turns them into their current indices at
 * call time, since numbers shift as objects come and go. Spin clicks two pieces and follows the
 * joints back to list the web nodes between them.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// One class, as the stand-in is static.
public class JobTests
{
    /// <summary>
    /// In Host.objects order, which is creation order.
    /// </summary>
    static List<GameObject> Named(string name) => Host.objects.Where(o => o.name == name).ToList();
    static Color ColourOf(GameObject o) => o.GetComponent<Renderer>().material.color;
    /// <summary>
    /// For example, a start piece at index 5 makes "down 5".
    /// </summary>
    static void Act(string action, params GameObject[] objects) => Game.Act(action + string.Concat(objects.Select(o => " " + Host.objects.IndexOf(o))));

    static void Play()
    {
        // A fixed seed repeats the random layout on each run.
        Random.InitState(7);
        Game.Start();
        Game.Act("wait 6");
    }

    // The web nodes, walked back from the end piece's joint.
    static List<GameObject> Spin(GameObject start, GameObject end)
    {
        Act("down", start);
        Act("down", end);
        List<GameObject> nodes = new();
        // Last takes the newest joint, as AddComponent appends; Insert at 0 puts the node by the
        // start piece first.
        for (Rigidbody body = end.GetComponents<ConfigurableJoint>().Last().connectedBody; body != start.GetComponent<Rigidbody>(); body = body.GetComponent<ConfigurableJoint>().connectedBody){
            nodes.Insert(0, body.gameObject);
        }
        return nodes;
    }

    [Fact]
    public void TitleMovesOnAfterFiveSeconds()
    {
        Game.Start();
        Game.Act("wait 4.9");
        // 245 frames in, still the title; ten more frames load the sample scene.
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Game.Act("wait 0.2");
        Assert.Equal("SampleScene", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void PersistentObjectOutlivesLoads()
    {
        Game.Start();
        List<GameObject> persistent = Named("Persistent");
        Game.Act("wait 6");
        Assert.Equal(persistent, Named("Persistent"));
        Assert.Empty(Named("Title"));
    }

    [Fact]
    public void TreeIsBuilt()
    {
        Play();
        List<GameObject> trunk = Named("Trunk"), branches = Named("Branch");
        // Ten trunk pieces at y from -20 to -11, one unit apart, in creation order.
        Assert.Equal(Enumerable.Range(-20, 10).Select(y => (float)y), trunk.Select(p => p.transform.position.y));
        Assert.All(trunk, p => Assert.InRange(p.transform.position.x, -0.2f, 1f));
        Assert.InRange(branches.Count, 6, 10);
        // The i-th branch at x = 0.3·i, so the fourth one, i = 3, sits at 0.9.
        Assert.All(branches, (p, i) => Assert.Equal(0.3f * i, p.transform.position.x, 0.001f));
        Assert.All(branches, p => Assert.InRange(p.transform.position.y, -10.2f, -9.8f));
        Assert.All(trunk.Concat(branches), p => Assert.Same(Named("Tree")[0].transform, p.transform.parent));
    }

    [Fact]
    public void TreePieceAnswersTheMouse()
    {
        Play();
        GameObject piece = Named("Trunk")[0], other = Named("Trunk")[1];
        Color own = ColourOf(piece);
        Act("enter", piece);
        Assert.Equal((Color.black, own), (ColourOf(piece), ColourOf(other)));
        Act("exit", piece);
        Assert.Equal(own, ColourOf(piece));
        Assert.NotEmpty(Spin(piece, other));
    }

    [Fact]
    public void WebStringIsSpun()
    {
        Play();
        GameObject start = Named("Trunk")[0], end = Named("Branch")[0];
        Act("down", start);
        // A second click on the same piece spins nothing.
        Act("down", start);
        Assert.Empty(Named("WebString"));
        List<GameObject> nodes = Spin(start, end);
        // n+1 nodes, n the distance halved and truncated.
        Assert.Equal((int)((start.transform.position - end.transform.position).magnitude / 2) + 1, nodes.Count);
        Assert.All(nodes, n => Assert.Equal("WebString", n.transform.parent.name));
        Assert.Equal(start.transform.position, nodes[0].transform.position);
        Assert.True((nodes.Last().transform.position - end.transform.position).magnitude < 0.001f);
        ConfigurableJoint joint = end.GetComponent<ConfigurableJoint>();
        Assert.All(new[] { joint.xMotion, joint.yMotion, joint.zMotion }, m => Assert.Equal(ConfigurableJointMotion.Locked, m));
        // At least one link, however short the gap.
        Assert.Equal(2, Spin(start, Named("Trunk")[1]).Count);
    }

    [Fact]
    public void WebLinesAreDrawn()
    {
        Play();
        List<GameObject> nodes = Spin(Named("Trunk")[0], Named("Branch")[0]);
        for (int i = 0; i < nodes.Count - 1; i++){
            LineRenderer line = nodes[i].GetComponent<LineRenderer>();
            Assert.Equal((nodes[i].transform.position, nodes[i + 1].transform.position), (line.GetPosition(0), line.GetPosition(1)));
        }
        Assert.False(nodes.Last().GetComponent<LineRenderer>().enabled);
    }

    [Fact]
    public void WebStringsWeld()
    {
        Play();
        List<GameObject> nodes = Spin(Named("Trunk")[0], Named("Branch")[0]);
        GameObject piece = Named("Trunk")[2];
        Color own = ColourOf(piece);
        // The collider of nodes[2] enters the trigger of nodes[0]; the entering node is expected
        // to gain the FixedJoint.
        Act("touch", nodes[0], nodes[2]);
        Assert.Same(nodes[0].GetComponent<Rigidbody>(), nodes[2].GetComponent<FixedJoint>().connectedBody);
        Assert.Equal(Color.gray, ColourOf(nodes[2]));
        // A collider that is no web node changes nothing.
        Act("touch", nodes[0], piece);
        Assert.Null(piece.GetComponent<FixedJoint>());
        Assert.Equal(own, ColourOf(piece));
    }

    [Fact]
    public void SpiderIsShaken()
    {
        Play();
        List<Vector3> forces = new();
        for (int i = 0; i < 20; i++){
            Game.Act("wait 0.02");
            forces.Add(Named("Spider")[0].GetComponent<ConstantForce>().force);
        }
        // More than 15 different forces in 20 frames: it changes nearly every frame.
        Assert.True(forces.Distinct().Count() > 15);
        Assert.All(forces, f => Assert.True(f.x >= -50 && f.x <= 49 && f.y >= -50 && f.y <= 49 && f.z >= -100 && f.z <= 99));
    }

    [Fact]
    public void RestartButtonReloadsTheScene()
    {
        Play();
        GameObject button = Named("Restart")[0], tree = Named("Tree")[0];
        Act("enter", button);
        Assert.Equal(Color.black, ColourOf(button));
        Act("exit", button);
        Assert.Equal(Color.white, ColourOf(button));
        Act("down", button);
        Assert.DoesNotContain(tree, Host.objects);
        Assert.Single(Named("Persistent"));
        // Ten, not twenty: the old pieces left with the old scene.
        Assert.Equal(10, Named("Trunk").Count);
    }

    [Fact]
    public void CancelQuitsEitherWay()
    {
        Game.Start();
        Game.Act("wait 0.02");
        Assert.False(Application.hasQuit);
        Game.Act("cancel");
        Assert.True(Application.hasQuit);
        Game.Start();
        // A held negative axis is expected to quit as well; Act removes it after its one frame.
        Input.axes["Cancel"] = -1;
        Game.Act("wait 0.02");
        Assert.True(Application.hasQuit);
    }
}
