/*
 * Runs scene components frame by frame in a TestWorld and checks the transforms, material values,
 * depths and names they produce. Child parents a new GameObject, Rend adds a MeshRenderer with a
 * given shared material, Loaded adds a component to an inactive object and sets its fields before
 * reactivating it, and Near compares rotations within 0.2 degrees. Several tools are started by
 * setting a bool field and running one frame with Engine.RunFrame, sometimes with a key held; most
 * tests then check that Engine.Exceptions stayed empty.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class SceneComponentTests
{
    static GameObject Child(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go;
    }

    static MeshRenderer Rend(GameObject go, Material m)
    {
        MeshRenderer r = go.AddComponent<MeshRenderer>();
        // sharedMaterial is assigned, not material, so renderers can share one material object and
        // tests can see whether a component later swapped in a copy.
        r.sharedMaterial = m;
        return r;
    }

    // As a scene loads it: the fields are set before Awake and OnEnable.
    static T Loaded<T>(GameObject go, Action<T> set) where T : Component
    {
        // Deactivating first holds back Awake and OnEnable of the added component until
        // SetActive(true), so the fields set in between are already there when they run.
        go.SetActive(false);
        T c = go.AddComponent<T>();
        set(c);
        go.SetActive(true);
        return c;
    }

    static void Near(Quaternion expected, Quaternion actual)
    {
        // The 0.2-degree margin absorbs float error from stepping; on failure the message shows
        // the actual Euler angles.
        Assert.True(Quaternion.Angle(expected, actual) < 0.2f, actual.eulerAngles.ToString());
    }

    [Fact]
    public void AnimFloatSwingsBetweenPlusAndMinusFangle()
    {
        using (new TestWorld())
        {
            GameObject go = new GameObject("Float");
            // With Fangle 30 and Fspeed 2 the object is at identity after 50 frames, at -30 about
            // y and z after 100, and at +30 after 200, swinging both axes together between -Fangle
            // and +Fangle.
            Loaded<Anim_Float>(go, a => { a.Fangle = 30; a.Fspeed = 2; });
            TestWorld.RunFrames(50);
            Near(Quaternion.identity, go.transform.localRotation);
            TestWorld.RunFrames(50);
            Near(Quaternion.Euler(0, -30, -30), go.transform.localRotation);
            TestWorld.RunFrames(100);
            Near(Quaternion.Euler(0, 30, 30), go.transform.localRotation);
        }
    }

    [Fact]
    public void AnimMoveAndAnimRotaStayWithinTheirRanges()
    {
        using (new TestWorld())
        {
            GameObject min = new GameObject("Min"), max = new GameObject("Max");
            min.transform.localPosition = new Vector3(0, 0, -10);
            max.transform.localPosition = new Vector3(0, 0, 10);
            GameObject mover = new GameObject("Mover");
            mover.transform.localPosition = new Vector3(1, 2, 0);
            Loaded<Anim_Move>(mover, m => { m.MinPos = min.transform; m.MaxPos = max.transform; m.MoveSpeed = 20; });
            GameObject turner = new GameObject("Turner");
            Loaded<Anim_Rota>(turner, r => { r.RotaSpeed = 20; r.MinRota = 30; r.MaxRota = 90; });

            TestWorld.RunFrames(20);
            float turned = Quaternion.Angle(Quaternion.identity, turner.transform.localRotation);
            // After 20 frames the angle lies within the 30 to 90 limits, and the rotation is about
            // y only, with a negative angle.
            Assert.InRange(turned, 29.9f, 90.1f);
            Near(Quaternion.Euler(0, -turned, 0), turner.transform.localRotation);

            float low = 0, high = 0;
            // Every frame is checked: z stays between Min's -10 and Max's 10, x and y keep their
            // starting 1 and 2, and over 100 frames the object covers more than one unit.
            for (int i = 0; i < 100; i++)
            {
                Engine.RunFrame(TestWorld.Frame);
                Vector3 p = mover.transform.localPosition;
                Assert.InRange(p.z, -10.001f, 10.001f);
                Assert.Equal(new Vector3(1, 2, p.z), p);
                low = Math.Min(low, p.z);
                high = Math.Max(high, p.z);
            }
            Assert.True(high - low > 1);
            Assert.Empty(Engine.Exceptions);
        }
    }

    [Fact]
    public void ChilunanimSpinsItsTexturesOppositeWaysAndShows()
    {
        using (new TestWorld())
        {
            GameObject go = new GameObject("Gear");
            UIWidget widget = go.AddComponent<UIWidget>();
            Transform tex1 = Child(go, "Tex1").transform, tex2 = Child(go, "Tex2").transform;
            chilunanim anim = go.AddComponent<chilunanim>();
            // The Tex1 and Tex2 children and the UIWidget exist before Init is called.
            anim.Init();
            TestWorld.RunFrames(20);
            // After 20 frames the two children have turned in opposite directions about z, by 64
            // and 100 degrees.
            Near(Quaternion.Euler(0, 0, -64), tex1.rotation);
            Near(Quaternion.Euler(0, 0, 100), tex2.rotation);
            anim.Show(false);
            // Show sets the alpha of the widget on the same GameObject: 0 to hide, 1 to show.
            Assert.Equal(0, widget.alpha);
            anim.Show(true);
            Assert.Equal(1, widget.alpha);
        }
    }

    [Fact]
    public void ScenePlaneFliesFromOneEndToTheOther()
    {
        using (new TestWorld())
        {
            GameObject max = new GameObject("Max"), min = new GameObject("Min");
            max.transform.position = new Vector3(10, 5, 20);
            min.transform.position = new Vector3(0, 1, 2);
            GameObject plane = new GameObject("Plane");
            Transform tlxj = Child(plane, "Tlxj").transform;
            ScenePlaneCtr ctr = plane.AddComponent<ScenePlaneCtr>();
            ctr.Tlxj = tlxj;
            ctr.MaxPos = max.transform;
            ctr.MinPos = min.transform;

            Engine.RunFrame(TestWorld.Frame);
            // The first frame turns Tlxj to 80 degrees about its local z.
            Near(Quaternion.Euler(0, 0, 80), tlxj.localRotation);
            // StartPos stays zero until a flight has been chosen, so frames run until it changes;
            // the plane is then placed at StartPos.
            Assert.True(TestWorld.RunUntil(() => ctr.StartPos != Vector3.zero));
            Assert.Equal(ctr.StartPos, plane.transform.position);
            Vector3 high = ctr.StartPos.y == 5 ? ctr.StartPos : ctr.EndPos;
            Vector3 low = ctr.StartPos.y == 5 ? ctr.EndPos : ctr.StartPos;
            // One end takes Max's y and z (5, 20) and the other Min's (1, 2), with both x values
            // inside 0 to 10; which end comes first can differ, hence sorting them by y.
            Assert.Equal(new Vector3(high.x, 5, 20), high);
            Assert.Equal(new Vector3(low.x, 1, 2), low);
            Assert.InRange(high.x, 0f, 10f);
            Assert.InRange(low.x, 0f, 10f);

            Engine.RunFrame(TestWorld.Frame);
            // One more frame moves the plane 0.5 units along its path, and it stops exactly on
            // EndPos facing from StartPos toward EndPos.
            Assert.Equal(0.5f, (plane.transform.position - ctr.StartPos).magnitude, 3);
            Assert.True(TestWorld.RunUntil(() => plane.transform.position == ctr.EndPos));
            Near(Quaternion.LookRotation(ctr.EndPos - ctr.StartPos), plane.transform.rotation);
        }
    }

    [Fact]
    public void UVScrollOffsetsItsOwnMaterialAlongItsDirection()
    {
        using (new TestWorld())
        {
            Material shared = new Material(Shader.Find("Unlit/Texture"));
            Renderer alongX = Rend(new GameObject("X"), shared), alongY = Rend(new GameObject("Y"), shared);
            // Only alongX sets a direction; alongY keeps the default, which scrolls along y, and
            // only alongY lowers the speed.
            alongX.gameObject.AddComponent<UVScroll>().mdirec = UVScroll.Direc.x;
            alongY.gameObject.AddComponent<UVScroll>().speed = 0.5f;
            TestWorld.RunFrames(200);
            Vector2 x = alongX.material.GetTextureOffset("_MainTex"), y = alongY.material.GetTextureOffset("_MainTex");
            // After 200 frames the x offset is 10 and, at half the speed, the y offset is 5, so
            // the offset grows with speed; each renderer moves along one axis only.
            Assert.Equal(10, x.x, 3);
            Assert.Equal(5, y.y, 3);
            Assert.Equal(0, x.y + y.x);
            // The offsets went into each renderer's own material copy, so the shared material
            // keeps a zero offset.
            Assert.Equal(Vector2.zero, shared.GetTextureOffset("_MainTex"));
        }
    }

    [Fact]
    public void MapCtrlBlendsTheRatesOverASecond()
    {
        using (new TestWorld())
        {
            // Red and blue rates both start at 1 on the material given to Rend.
            Material mat = new Material(Shader.Find("Map"));
            mat.SetFloat("_r_rate", 1);
            mat.SetFloat("_b_rate", 1);
            Renderer r = Rend(new GameObject("Map"), mat);
            MapCtrl map = r.gameObject.AddComponent<MapCtrl>();
            // A frame with Return held starts a blend: red and blue are 0.7 after 10 frames and
            // 0.4 after 30, while green reads 1.
            Engine.RunFrame(TestWorld.Frame, KeyCode.Return);
            TestWorld.RunFrames(9);
            Assert.Equal(0.7f, r.material.GetFloat("_r_rate"), 3);
            Assert.Equal(0.7f, r.material.GetFloat("_b_rate"), 3);
            Assert.Equal(1, r.material.GetFloat("_g_rate"));
            TestWorld.RunFrames(20);
            Assert.Equal(0.4f, r.material.GetFloat("_r_rate"), 3);

            // A frame with Space held, then 25 more, brings the blue rate to 0.
            Engine.RunFrame(TestWorld.Frame, KeyCode.Space);
            TestWorld.RunFrames(25);
            Assert.Equal(0f, r.material.GetFloat("_b_rate"), 3);

            // SetAreaRate(0.7, 0.45, false) leads after 25 frames to red 0.5, blue 1 and green 0.
            map.SetAreaRate(0.7f, 0.45f, false);
            TestWorld.RunFrames(25);
            Assert.Equal(0.5f, r.material.GetFloat("_r_rate"), 3);
            Assert.Equal(1f, r.material.GetFloat("_b_rate"), 3);
            Assert.Equal(0, r.material.GetFloat("_g_rate"));
        }
    }

    [Fact]
    public void ParticalPlayStepsItsSystemsOnlyOffNormalSpeed()
    {
        using (new TestWorld())
        {
            GameObject fx = new GameObject("FX");
            ParticleSystem a = Child(fx, "A").AddComponent<ParticleSystem>();
            ParticleSystem b = Child(fx, "B").AddComponent<ParticleSystem>();
            fx.AddComponent<ParticalPlay>();
            // At the normal time scale four frames leave the system's time at 0.
            TestWorld.RunFrames(4);
            Assert.Equal(0, a.time);
            // With timeScale 0 the component steps the systems itself: ten frames bring both
            // children to 0.5 seconds.
            Time.timeScale = 0;
            TestWorld.RunFrames(10);
            Assert.Equal(0.5f, a.time, 4);
            Assert.Equal(0.5f, b.time, 4);

            // As the inspector leaves it: an empty list, and a system nested in another.
            GameObject fx2 = new GameObject("FX2");
            GameObject outer = Child(fx2, "Outer");
            ParticleSystem inner = Child(outer, "Inner").AddComponent<ParticleSystem>();
            outer.AddComponent<ParticleSystem>();
            // An empty list is treated as unset, so the nested Inner system is found and stepped
            // as well.
            fx2.AddComponent<ParticalPlay>()._particleSystem = new ParticleSystem[0];
            TestWorld.RunFrames(10);
            Assert.Equal(0.5f, inner.time, 4);

            // A list set in the inspector to a parent alone: its child is stepped with it.
            GameObject fx3 = new GameObject("FX3");
            GameObject e = Child(fx3, "E");
            ParticleSystem f = Child(e, "F").AddComponent<ParticleSystem>();
            ParticleSystem g = Child(fx3, "G").AddComponent<ParticleSystem>();
            // Only E is listed; F, its child, is stepped with it, while G, a sibling outside the
            // list, keeps time 0.
            fx3.AddComponent<ParticalPlay>()._particleSystem = new[] { e.AddComponent<ParticleSystem>() };
            TestWorld.RunFrames(10);
            Assert.Equal(0.5f, f.time, 4);
            Assert.Equal(0, g.time);
        }
    }

    [Fact]
    public void AutoScaleFollowsTheScreenShape()
    {
        using (new TestWorld())
        {
            Screen.width = 2000;
            Screen.height = 1000;
            GameObject go = new GameObject("BG");
            // AddScaleRate 2 on a 2000×1000 screen gives an x scale of 2 × 2 / 1.7778 ≈ 2.25: the
            // aspect 2 against 16:9, times the rate.
            go.AddComponent<AutoScale>().AddScaleRate = 2;
            new GameObject("Camera").AddComponent<UICamera>();
            Engine.RunFrame(TestWorld.Frame);
            Assert.Equal(2 * 2 / 1.7778f, go.transform.localScale.x, 4);
            Screen.width = 1024;
            Screen.height = 768;
            Engine.RunFrame(TestWorld.Frame);
            // On a 1024×768 screen the expected y scale is 1.7778 / 1.3333 ≈ 1.3333, with no
            // AddScaleRate factor.
            Assert.Equal(1.7778f / (1024f / 768), go.transform.localScale.y, 4);
        }
    }

    [Fact]
    public void AddNGUIDepthAddsReducesAndNormalises()
    {
        using (new TestWorld())
        {
            GameObject root = new GameObject("Root");
            UIWidget top = root.AddComponent<UIWidget>();
            UIWidget child = Child(root, "C").AddComponent<UIWidget>();
            GameObject hidden = Child(root, "H");
            UIWidget off = hidden.AddComponent<UIWidget>();
            hidden.SetActive(false);
            top.depth = 2;
            child.depth = 5;
            off.depth = 1;
            AddNGUIDepth tool = root.AddComponent<AddNGUIDepth>();

            // With both flags set, each frame takes one step: the first adds 1 to the active
            // widgets (2→3, 5→6), the second takes it off again; the widget on the inactive child
            // stays at 1.
            tool.isAdd = tool.isReduce = true;
            Engine.RunFrame(TestWorld.Frame);
            Assert.Equal(new[] { 3, 6, 1 }, new[] { top.depth, child.depth, off.depth });
            Engine.RunFrame(TestWorld.Frame);
            Assert.Equal(new[] { 2, 5 }, new[] { top.depth, child.depth });
            // RorATo0 shifts the active depths so the lowest becomes 0: 2 and 5 become 0 and 3;
            // later, with the child at -4, everything shifts by +4, giving 4 and 0.
            tool.RorATo0 = true;
            Engine.RunFrame(TestWorld.Frame);
            Assert.Equal(new[] { 0, 3, 1 }, new[] { top.depth, child.depth, off.depth });
            child.depth = -4;
            tool.RorATo0 = true;
            Engine.RunFrame(TestWorld.Frame);
            Assert.Equal(new[] { 4, 0 }, new[] { top.depth, child.depth });
        }
    }

    [Fact]
    public void GetRenderQueReadsPanelSpriteOrRenderers()
    {
        using (new TestWorld())
        {
            GameObject panel = new GameObject("Panel");
            panel.AddComponent<UIPanel>().startingRenderQueue = 3100;
            GameObject sprite = new GameObject("Sprite");
            sprite.AddComponent<UISprite>().material.renderQueue = 3050;
            GameObject model = new GameObject("Model");
            Material shared = new Material(Shader.Find("Diffuse")) { renderQueue = 2450 };
            Renderer r1 = Rend(model, new Material(Shader.Find("Diffuse")));
            Renderer r2 = Rend(Child(model, "Part"), shared), r3 = Rend(Child(model, "Part2"), shared);
            // Each tool reads a different source: the panel's startingRenderQueue, the sprite's
            // material queue, or the queues of the three renderers under the model.
            GetRenderQue[] tools = { panel.AddComponent<GetRenderQue>(), sprite.AddComponent<GetRenderQue>(), model.AddComponent<GetRenderQue>() };
            foreach (GetRenderQue t in tools)
                t.isget = true;
            Engine.RunFrame(TestWorld.Frame);
            Assert.Equal(new[] { "3100" }, tools[0].ModelQue);
            Assert.Equal(new[] { "3050" }, tools[1].ModelQue);
            // r1's new Diffuse material reports 2000, and the two renderers on the shared material
            // report its 2450 each.
            Assert.Equal(new[] { "2000", "2450", "2450" }, tools[2].ModelQue);

            // With Space held every renderer's material is set to 3006, and r2 and r3 get their
            // own copies, so the shared material keeps 2450.
            Engine.RunFrame(TestWorld.Frame, KeyCode.Space);
            Assert.All(new[] { r1, r2, r3 }, r => Assert.Equal(3006, r.sharedMaterial.renderQueue));
            Assert.NotSame(r2.sharedMaterial, r3.sharedMaterial);
            Assert.Equal(2450, shared.renderQueue);
        }
    }

    [Fact]
    public void SetRenderQueSetsOnEnableAndOnIsSet()
    {
        using (new TestWorld())
        {
            Material shared = new Material(Shader.Find("Diffuse"));
            UIPanel panel = new GameObject("Panel").AddComponent<UIPanel>();
            panel.startingRenderQueue = 3200;
            GameObject withPanel = new GameObject("A"), plain = new GameObject("B");
            Renderer a = Rend(Child(withPanel, "Model"), shared), b = Rend(plain, shared);
            // Enabling with a Panel set puts the panel's starting queue, 3200, on the renderers
            // below; plain has no Panel and gets 4200.
            SetRenderQue set = Loaded<SetRenderQue>(withPanel, s => s.Panel = panel);
            plain.AddComponent<SetRenderQue>();
            Assert.Equal(3200, a.sharedMaterial.renderQueue);
            Assert.Equal(4200, b.sharedMaterial.renderQueue);
            set.renderQue = 4100;
            set.isSet = true;
            // isSet applies renderQue 4100 on the next frame; both renderers now hold material
            // copies, leaving shared at 2000.
            Engine.RunFrame(TestWorld.Frame);
            Assert.Equal(4100, a.sharedMaterial.renderQueue);
            Assert.Equal(2000, shared.renderQueue);
        }
    }

    [Fact]
    public void ReNameChildNamesInOrderOrInTankOrder()
    {
        using (new TestWorld())
        {
            GameObject root = new GameObject("Root");
            for (int i = 0; i < 10; i++)
                Child(root, "x");
            ReNameChild tool = root.AddComponent<ReNameChild>();
            // With the prefix Pos, the children are named in order with a three-digit index.
            tool.names = "Pos";
            tool.ReName = true;
            Engine.RunFrame(TestWorld.Frame);
            Assert.Equal("Pos000", root.transform.GetChild(0).name);
            Assert.Equal("Pos008", root.transform.GetChild(8).name);
            // num 2 gives two-digit indices, and isNameTank orders the first nine children as a
            // 3×3 block: child i gets 6 − 3·(i mod 3) + i div 3, so child 3 gets 07; the tenth
            // keeps its plain index 09.
            tool.num = 2;
            tool.isNameTank = tool.ReName = true;
            Engine.RunFrame(TestWorld.Frame);
            string[] names = Enumerable.Range(0, 9).Select(i => root.transform.GetChild(i).name).ToArray();
            Assert.Equal(new[] { "Pos06", "Pos03", "Pos00", "Pos07", "Pos04", "Pos01", "Pos08", "Pos05", "Pos02" }, names);
            Assert.Equal("Pos09", root.transform.GetChild(9).name);
        }
    }

    [Fact]
    public void ReNameFolderReadsTheRankIcons()
    {
        using (TestWorld world = new TestWorld())
        {
            string icons = Path.Combine(world.Folder, "Assets/_Game/Source/UI/RankIcon");
            string cwd = Directory.GetCurrentDirectory();
            TextWriter console = Console.Out;
            StringWriter log = new StringWriter();
            try
            {
                // The folder path is relative, so the working directory moves to the world folder;
                // it and the console are process-wide, hence restored in finally.
                Directory.SetCurrentDirectory(world.Folder);
                // A player has no such folder, and an empty one has no first file to show.
                new GameObject("Icons").AddComponent<ReNameFolder>();
                Engine.RunFrame(TestWorld.Frame);
                Directory.CreateDirectory(icons);
                new GameObject("Icons").AddComponent<ReNameFolder>();
                Engine.RunFrame(TestWorld.Frame);
                foreach (string f in new[] { "001.png", "012.png", "012.png.meta" })
                    File.WriteAllText(Path.Combine(icons, f), "");
                // Console output is captured only for the last run, which finds three files.
                Console.SetOut(log);
                new GameObject("Icons").AddComponent<ReNameFolder>();
                Engine.RunFrame(TestWorld.Frame);
            }
            finally
            {
                Console.SetOut(console);
                Directory.SetCurrentDirectory(cwd);
            }
            Assert.Empty(Engine.Exceptions);
            // The printed count 3 includes the .meta file, and the next line starts with the
            // folder path.
            Assert.StartsWith("3" + Environment.NewLine + "Assets/_Game/Source/UI/RankIcon/", log.ToString());
        }
    }

    [Fact]
    public void SpiralPosSortsItsPointsAndTogglesTheirRenderers()
    {
        using (new TestWorld())
        {
            Material m = new Material(Shader.Find("Diffuse"));
            GameObject root = new GameObject("Spiral");
            foreach (string name in new[] { "Pos003", "Pos001", "Pos002" })
                Rend(Child(Child(root, name), "Mark"), m);
            Renderer[] all = root.GetComponentsInChildren<Renderer>();
            SpiralPos spiral = root.AddComponent<SpiralPos>();
            spiral.GetPos = true;
            // GetPos collects the points sorted by name into Tpos and disables the renderers
            // below; isrender enables them again.
            Engine.RunFrame(TestWorld.Frame);
            Assert.Equal(new[] { "Pos001", "Pos002", "Pos003" }, spiral.Tpos.Select(t => t.name));
            Assert.All(all, r => Assert.False(r.enabled));
            spiral.isrender = true;
            Engine.RunFrame(TestWorld.Frame);
            Assert.All(all, r => Assert.True(r.enabled));
        }
    }

    static PathCtrl BuildPath()
    {
        Material m = new Material(Shader.Find("Diffuse"));
        GameObject go = new GameObject("Path");
        go.AddComponent<iTweenPath>();
        Vector3[] at = { new Vector3(0, -1, 0), new Vector3(3, 0, 4), new Vector3(3, -2, 8), new Vector3(6, 0, 8) };
        // Notes are created in the order 2, 0, 3, 1 so sorting by name can be seen; each gets a
        // renderer and collider that Reset later disables.
        foreach (int i in new[] { 2, 0, 3, 1 })
        {
            GameObject note = Child(go, "Note00" + i);
            note.transform.localPosition = at[i];
            Rend(note, m);
            note.AddComponent<BoxCollider>();
        }
        PathCtrl path = go.AddComponent<PathCtrl>();
        path.Wpos1 = Rend(Child(go, "W1"), m).transform;
        path.Wpos2 = Rend(Child(go, "W2"), m).transform;
        path.Wpos3 = Rend(Child(go, "W3"), m).transform;
        path.FindPoint(4);
        return path;
    }

    [Fact]
    public void PathCtrlPlacesTheMarkersOnThePathAndMirrors()
    {
        using (new TestWorld())
        {
            PathCtrl path = BuildPath();
            path.Wpos2rate = 0.5f;
            path.Wpos3rate = 1;
            path.Reset = true;
            // Reset sorts the notes into PathPoint, hides every renderer, disables the colliders,
            // copies the curve into the iTweenPath nodes, and places Wpos1 at the first node,
            // Wpos2 halfway and Wpos3 at the end.
            Engine.RunFrame(TestWorld.Frame);
            Assert.Equal(new[] { "Note000", "Note001", "Note002", "Note003" }, path.PathPoint.Select(t => t.name));
            Assert.All(path.GetComponentsInChildren<Renderer>(), r => Assert.False(r.enabled));
            Assert.All(path.PathPoint, p => Assert.False(p.GetComponent<Collider>().enabled));
            Vector3[] nodes = path.GetComponent<iTweenPath>().nodes.ToArray();
            Assert.Equal(path.GetCurPath(), nodes);
            Assert.Equal(new Vector3(0, -1, 0), path.Wpos1.position);
            Assert.Equal(iTween.PointOnPath(nodes, 0.5f), path.Wpos2.position);
            Assert.Equal(new Vector3(6, 0, 8), path.Wpos3.position);

            // Oppsite mirrors about x = OpX, so x becomes 2·OpX − x: Note002 at x 3 goes to −1 and
            // Wpos3 at 6 goes to −4.
            path.OpX = 1;
            path.Oppsite = true;
            Engine.RunFrame(TestWorld.Frame);
            Assert.Equal(new Vector3(-1, -2, 8), path.PathPoint[2].localPosition);
            Assert.Equal(new Vector3(-4, 0, 8), path.Wpos3.position);
            Assert.Empty(Engine.Exceptions);
        }
    }

    [Fact]
    public void PathCtrlBuildsTheRoadMeshes()
    {
        using (new TestWorld())
        {
            PathCtrl path = BuildPath();
            path.MeshWidth = 0.5f;
            path.CreatMesh = true;
            // CreatMesh builds RoadLine with two vertices per point and two triangles per segment:
            // 4 points give 8 vertices and 3 segments × 2 × 3 = 18 indices.
            Engine.RunFrame(TestWorld.Frame);
            Transform road = path.transform.Find("RoadLine");
            Mesh mesh = road.GetComponent<MeshFilter>().mesh;
            Assert.NotNull(road.GetComponent<MeshRenderer>());
            Assert.Equal(8, mesh.vertices.Length);
            Assert.Equal(18, mesh.triangles.Length);
            for (int i = 0; i < 4; i++)
            {
                Vector3 p = path.PathPoint[i].localPosition, l = mesh.vertices[2 * i], r = mesh.vertices[2 * i + 1];
                Assert.Equal(0.5f, (l - r).magnitude, 4);
                // Each pair is MeshWidth 0.5 apart and centred on its point with axes remapped:
                // (x, y, z) becomes (x, z, −y).
                Assert.Equal(new Vector3(p.x, p.z, -p.y), (l + r) * 0.5f);
            }

            // A RoadLine2 made by SendPointToCurveMesh2 itself has no renderer whose shader to look up.
            BuildPath().SendPointToCurveMesh2(0);
            Engine.RunFrame(TestWorld.Frame);
            Assert.Empty(Engine.Exceptions);

            // The scene's RoadLine2 comes with a renderer whose shader is looked up again by name.
            GameObject line2 = new GameObject("RoadLine2");
            line2.transform.parent = path.transform;
            line2.AddComponent<MeshRenderer>().sharedMaterial = new Material(new Shader("Unlit/Transparent"));
            // RoadLine1 gets 6 vertices in pairs 0.06 apart and a CurveMeshBuilder with Test set,
            // while RoadLine2 is left inactive, its shader replaced by the one Shader.Find
            // returns.
            path.SendPointToCurveMesh2(0);
            Engine.RunFrame(TestWorld.Frame);
            Assert.Same(Shader.Find("Unlit/Transparent"), line2.GetComponent<Renderer>().sharedMaterial.shader);
            Transform line1 = path.transform.Find("RoadLine1");
            Mesh mesh1 = line1.GetComponent<MeshFilter>().mesh;
            Assert.Equal(6, mesh1.vertices.Length);
            Assert.Equal(0.06f, (mesh1.vertices[0] - mesh1.vertices[1]).magnitude, 4);
            Assert.True(line1.GetComponent<CurveMeshBuilder>().Test);
            Assert.False(path.transform.Find("RoadLine2").gameObject.activeSelf);
            Assert.Empty(Engine.Exceptions);
        }
    }

    [Fact]
    public void LoadLightmapDataAppliesTheLightmapsAndIndices()
    {
        using (new TestWorld())
        {
            Material m = new Material(Shader.Find("Diffuse"));
            Renderer r1 = Rend(new GameObject("A"), m), r2 = Rend(new GameObject("B"), m);
            Texture2D[] maps = { new Texture2D(4, 4), new Texture2D(4, 4) };
            BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;
            // RendererInfo and its fields are private, so they are built through reflection;
            // lightmapIndex is 1 for the first renderer and 0 for the second, whose offset-scale
            // carries z = 1.
            Type infoType = typeof(LoadLightmapData).GetNestedType("RendererInfo", BindingFlags.NonPublic);
            Array infos = Array.CreateInstance(infoType, 2);
            for (int i = 0; i < 2; i++)
            {
                object info = Activator.CreateInstance(infoType);
                infoType.GetField("renderer").SetValue(info, i == 0 ? r1 : r2);
                infoType.GetField("lightmapIndex").SetValue(info, 1 - i);
                infoType.GetField("lightmapOffsetScale").SetValue(info, new Vector4(0.5f, 0.5f, i, 0));
                infos.SetValue(info, i);
            }
            try
            {
                // The private fields are set while the object is inactive, before Awake, as a
                // loaded scene would have them.
                LoadLightmapData load = Loaded<LoadLightmapData>(new GameObject("Lightmaps"), l =>
                {
                    typeof(LoadLightmapData).GetField("m_RendererInfo", flags).SetValue(l, infos);
                    typeof(LoadLightmapData).GetField("m_Lightmaps", flags).SetValue(l, maps);
                });
                // The component registers itself as Ins and installs the textures in order as the
                // scene's lightmaps.
                Assert.Same(load, LoadLightmapData.Ins);
                Assert.Equal(maps, LightmapSettings.lightmaps.Select(d => d.lightmapColor));
                Assert.Equal(new[] { 1, 0 }, new[] { r1.lightmapIndex, r2.lightmapIndex });
                Assert.Equal(1f, r2.lightmapScaleOffset.z);
            }
            finally
            {
                // Lightmaps and Ins are static, so they are cleared for the tests that follow.
                LightmapSettings.lightmaps = new LightmapData[0];
                LoadLightmapData.Ins = null;
            }
        }
    }

    [Fact]
    public void ReSetShaderLooksEachShaderUpByName()
    {
        using (new TestWorld())
        {
            // A shader made by name is a different object from the one Shader.Find returns for
            // that name.
            Material fromAsset = new Material(new Shader("Custom/Tank"));
            GameObject tank = new GameObject("Tank");
            Renderer body = Rend(tank, fromAsset), turret = Rend(Child(tank, "Turret"), fromAsset);
            tank.AddComponent<ReSetShader>();
            // After one frame both renderers' materials use the Shader.Find instance while
            // fromAsset keeps its own, so the renderers no longer hold fromAsset itself.
            Engine.RunFrame(TestWorld.Frame);
            Assert.Same(Shader.Find("Custom/Tank"), body.sharedMaterial.shader);
            Assert.Same(Shader.Find("Custom/Tank"), turret.sharedMaterial.shader);
            Assert.NotSame(Shader.Find("Custom/Tank"), fromAsset.shader);
        }
    }
}
