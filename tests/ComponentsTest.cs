/*
 * Each test builds a small scene through GameTest's scene helper, attaches one game component,
 * drives time, touches or messages through EngineHost, and then asserts on what the component did.
 * The private Menu and Handler subclasses record every callback in their got lists, so the
 * assertions check both which calls arrive and in what order. The child, arrow and shown helpers
 * place objects along x and pair a sprite with a collider, so one check covers whether an arrow is
 * both visible and tappable.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The small components, each doing what its code says.
/// </summary>
public class ComponentsTest : GameTest
{
	/// <summary>A menu that keeps the names of the buttons and groups it hears from.</summary>
	private class Menu : BRMenu
	{
		/// <summary>
		/// Names are appended in arrival order; the assertion after the taps compares the whole
		/// sequence, so a callback's order matters as much as whether it fires.
		/// </summary>
		public readonly List<string> got = new List<string>();
		public override void OnButtonActionHandler(BRMenuButton iButton) { got.Add(iButton.name); }
		public override void OnButtonActionHandler(ButtonGroup iGroup) { got.Add(iGroup.name); }
	}

	/// <summary>A handler that keeps the collisions forwarded to it.</summary>
	private class Handler : BRCollisionHandler
	{
		public readonly List<object> got = new List<object>();
		/// <summary>
		/// Reads the base class's mColliders, with null counted as zero, so a test can see which
		/// handler a BRCollisionCollider registered with.
		/// </summary>
		public int colliders { get { return mColliders == null ? 0 : mColliders.Count; } }
		public override void OnCollisionEnter(Collision iCollision) { got.Add(iCollision); }
		public override void OnCollisionExit2D(Collision2D iCollision) { got.Add(iCollision); }
	}

	private static GameObject child(GameObject iParent, string iName, float iX = 0)
	{
		return MainScene.child(iParent, iName, new Vector3(iX, 0, 0));
	}

	/// <summary>
	/// The collider and the renderer are added together so that shown can require both to be on.
	/// </summary>
	private static SpriteRenderer arrow(GameObject iParent, string iName)
	{
		GameObject lArrow = child(iParent, iName);
		lArrow.AddComponent<BoxCollider>();
		return lArrow.AddComponent<SpriteRenderer>();
	}

	/// <summary>
	/// An arrow counts as shown only while both the renderer and its collider are enabled, so an
	/// arrow that is hidden but still tappable fails the check.
	/// </summary>
	private static bool shown(SpriteRenderer iArrow)
	{
		return iArrow.enabled && iArrow.collider.enabled;
	}

	[Fact]
	public void scrollList()
	{
		ScrollList lList = null;
		scene(r => {
			lList = child(r, "ScrollList").AddComponent<ScrollList>();
			lList.listRoot = child(lList.gameObject, "List");
			lList.scrollList = new[] { child(lList.listRoot, "1").transform, child(lList.listRoot, "2").transform, child(lList.listRoot, "3").transform };
			lList.arrow_Prev = arrow(lList.gameObject, "Prev");
			lList.arrow_Next = arrow(lList.gameObject, "Next");
		});
		// Items sit 640 apart: the third one (index 2) is at 2 × 640 = 1280, and one Next later
		// moves the list root to -640.
		Assert.Equal(1280, lList.scrollList[2].position.x);
		Assert.False(shown(lList.arrow_Prev));
		Assert.True(shown(lList.arrow_Next));

		// The first page has no previous one; a move asked while scrolling is ignored.
		lList.Previous();
		lList.Next();
		// This second Next falls in the same frame as the first. If it counted, the page would be
		// 3 and the root would be at -1280 rather than 2 and -640.
		lList.Next();
		EngineHost.Run(0.6f);
		Assert.Equal(2, lList.GetCurrentPage());
		// The last argument is the precision, so positions are compared to one decimal place.
		Assert.Equal(-640, lList.listRoot.transform.position.x, 1);
		Assert.True(shown(lList.arrow_Prev) && shown(lList.arrow_Next));

		lList.Next();
		EngineHost.Run(0.6f);
		Assert.True(lList.IsLastPage());
		Assert.False(shown(lList.arrow_Next));
		lList.Next();
		// By the asserts, Scroll takes a zero-based index: Scroll(0) returns to what
		// GetCurrentPage reports as page 1, at x 0. The Next just before it, on the last page,
		// moves nothing.
		lList.Scroll(0);
		EngineHost.Run(0.6f);
		Assert.Equal(1, lList.GetCurrentPage());
		Assert.Equal(0, lList.listRoot.transform.position.x, 1);
		Assert.False(shown(lList.arrow_Prev));
	}

	[Fact]
	public void aspectUtility()
	{
		Camera lTall = null, lWide = null;
		scene(r => {
			lTall = child(r, "Tall").AddComponent<Camera>();
			lTall.gameObject.AddComponent<AspectUtility>();
			lWide = child(r, "Wide").AddComponent<Camera>();
			AspectUtility lWideAspect = lWide.gameObject.AddComponent<AspectUtility>();
			lWideAspect.m_x_aspect = 9;
			lWideAspect.m_y_aspect = 20;
		});
		// 4:3 on 640 x 1136 gets bars above and below; 9:20 gets them at the sides.
		Assert.Equal("0.000 0.289 1.000 0.423", rect(lTall));
		// Screen aspect 640/1136 ≈ 0.563. For 4:3 the height is 0.563/1.333 ≈ 0.423, and y = (1 −
		// 0.423)/2 ≈ 0.289. For 9:20 the width is 0.45/0.563 ≈ 0.799, and x = (1 − 0.799)/2 ≈
		// 0.101.
		Assert.Equal("0.101 0.000 0.799 1.000", rect(lWide));
	}

	private static string rect(Camera iCamera)
	{
		// Three decimals absorb float noise in the camera rect.
		return string.Format("{0:F3} {1:F3} {2:F3} {3:F3}", iCamera.rect.x, iCamera.rect.y, iCamera.rect.width, iCamera.rect.height);
	}

	[Fact]
	public void collisionsReachTheNearestHandler()
	{
		Handler lOuter = null, lInner = null;
		GameObject lPart = null, lLoose = null;
		scene(r => {
			// Outer holds Inner, which holds Part, so Part has two handler ancestors. Loose sits
			// under the root with none.
			lOuter = child(r, "Outer").AddComponent<Handler>();
			lInner = child(lOuter.gameObject, "Inner").AddComponent<Handler>();
			lPart = child(lInner.gameObject, "Part");
			lPart.AddComponent<BRCollisionCollider>();
			lLoose = child(r, "Loose");
			lLoose.AddComponent<BRCollisionCollider>();
		});
		Collision lHit = new Collision();
		Collision2D lHit2D = new Collision2D();
		lPart.SendMessage("OnCollisionEnter", lHit);
		lPart.SendMessage("OnCollisionExit2D", lHit2D);
		lLoose.SendMessage("OnCollisionEnter", lHit);
		// Only the nearer Inner gets both hits and holds one collider. Outer gets nothing, and
		// Loose's message, with no handler above it, reaches no list.
		Assert.Equal(new object[] { lHit, lHit2D }, lInner.got);
		Assert.Equal(1, lInner.colliders);
		Assert.Empty(lOuter.got);
		Assert.Equal(0, lOuter.colliders);
	}

	[Fact]
	public void playOneShot()
	{
		GameObject lAnimated = null, lAnimator = null, lParticles = null, lEmpty = null;
		ParticleSystem lSystem = null;
		scene(r => {
			lAnimated = child(r, "Animated");
			AnimationClip lClip = new AnimationClip();
			lClip.name = "Burst";
			lClip.length = 0.5f;
			lAnimated.AddComponent<Animation>().clip = lClip;
			lAnimator = child(r, "Animator");
			lAnimator.AddComponent<Animator>();
			lParticles = child(r, "Particles");
			lSystem = child(lParticles, "System").AddComponent<ParticleSystem>();
			lEmpty = child(r, "Empty");
			// Four cases: a legacy Animation with a 0.5 s clip, an Animator, particles on a child,
			// and an object with nothing to play.
			foreach (GameObject lObject in new[] { lAnimated, lAnimator, lParticles, lEmpty }) {
				lObject.AddComponent<BRPlayOneShot>();
			}
		});
		lAnimated.GetComponent<Animation>().Play();
		lSystem.Play();
		EngineHost.Run(0.3f);
		// A destroyed object tests false. The empty object is gone by 0.3 s, while the clip and
		// the particles still keep theirs alive.
		Assert.False(lEmpty);
		Assert.True(lAnimated && lParticles);
		EngineHost.Run(0.3f);
		// At 0.6 s the 0.5 s clip has ended. The particle object only goes after its system stops,
		// and the Animator object stays, as asserted below.
		Assert.False(lAnimated);
		lSystem.Stop();
		EngineHost.Run(0.1f);
		Assert.False(lParticles);
		Assert.True(lAnimator);
	}

	[Fact]
	public void texts()
	{
		TextBoxController lController = null;
		TextMesh lDebug = null;
		scene(r => {
			GameObject lDebugObject = child(r, "TestDebugText");
			lDebug = lDebugObject.AddComponent<TextMesh>();
			lDebugObject.AddComponent<TestDebugText>().textMesh = lDebug;
			GameObject lBox = child(r, "TextBox");
			lBox.AddComponent<TextMesh>();
			lController = lBox.AddComponent<TextBoxController>();
			lController.textBox = lBox.AddComponent<TextBox>();
			lController.sendMessege = "the quick brown fox jumps";
		});
		TestDebugText.GetInstance().SetText(new string('a', 45));
		// Forty-five characters come back as lines of 21, 20 and 4 joined by "\r\n".
		Assert.Equal(new[] { 21, 20, 4 }, Array.ConvertAll(lDebug.text.Split("\r\n"), s => s.Length));

		TextMesh lText = lController.GetComponent<TextMesh>();
		lController.sendText_EN();
		// The English form breaks only between words, while the Japanese form below breaks inside
		// "brown" after 14 characters, leaving "n fox jumps".
		Assert.Equal("the quick\nbrown fox\njumps", lText.text);
		lController.sendText_JP();
		Assert.Equal("the quick brow\nn fox jumps", lText.text);

		Assert.Same(BRSingleton<List<int>>.instance, BRSingleton<List<int>>.instance);
	}

	[Fact]
	public void menuButtonsFireOnTheirReactionType()
	{
		Menu lMenu = null;
		Dictionary<string, GameObject> lButtons = new Dictionary<string, GameObject>();
		scene(r => {
			lMenu = child(r, "Menu").AddComponent<Menu>();
			foreach (BRMenuButton.ReactionType lType in Enum.GetValues(typeof(BRMenuButton.ReactionType))) {
				// Each reaction type gets its own button, 120 apart from x = -240, keyed by the
				// type's name.
				BRMenuButton lButton = MainScene.tappable<BRMenuButton>(child(lMenu.gameObject, lType.ToString(), -240 + 120 * (int)lType));
				lButton.reactionType = lType;
				lButtons[lType.ToString()] = lButton.gameObject;
			}
			GameObject lGroup = child(lMenu.gameObject, "Group", 240);
			lGroup.AddComponent<MenuButtonGroup>();
			lButtons["Group"] = MainScene.tappable<TapBehaviour>(child(lGroup, "Part")).gameObject;
			// Alone is a child of the scene root, not of the menu, and sits at y 300, so its tap
			// must reach no menu; the expected list has no "Alone".
			lButtons["Alone"] = MainScene.tappable<BRMenuButton>(child(r, "Alone", 0)).gameObject;
			lButtons["Alone"].transform.position = new Vector3(0, 300, 0);
		});
		foreach (GameObject lButton in lButtons.Values) {
			MainScene.tap(lButton);
		}
		// A group passes its press, each held frame, its release and its tap on to the menu.
		Assert.Equal(new[] { "TAP", "DOWN", "UP", "PRESS", "Group", "Group", "Group", "Group" }, lMenu.got);

		// Sliding off ends the press: no UP, no TAP.
		lMenu.got.Clear();
		foreach (string lName in new[] { "TAP", "UP" }) {
			// Press on the button, then move the touch to (320, 100), off it, before lifting. The
			// short run lets any late callback show up.
			EngineHost.TouchDown(MainScene.screen(lButtons[lName]));
			EngineHost.Frame();
			EngineHost.TouchMove(new Vector2(320, 100));
			EngineHost.Frame();
			EngineHost.TouchUp();
			EngineHost.Run(0.1f);
		}
		Assert.Empty(lMenu.got);
	}
}
