// The remaining UI parts, each through the scene that holds it.
using UI;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class UIPartsTests
	{
		[Fact]
		public void BatteryGaugeShowsTheDeviceLevelAndFollowsIt()
		{
			HostRun.Start("Stage01");	// a fresh device: full battery
			Assert.Contains("label BatteryLabel: 100", HostRun.Do("wait 1", "look"));
			var gauge = HostRun.Find<UI2DSprite>("BatteryLevel");
			Assert.Equal(Color.green, gauge.color);
			// The device level is set to 25 for the gauge's next read.
			AndroidJavaObject.BatteryLevel = 25;
			HostRun.Do("wait 170");
			Assert.Equal("100", HostRun.Find<UILabel>("BatteryLabel").text);	// read every 3 minutes
			HostRun.Do("wait 15");
			// By 185 seconds the second read must show 25, the gauge turns red, and the fill is 25
			// / 100 = 0.25.
			Assert.Equal("25", HostRun.Find<UILabel>("BatteryLabel").text);
			Assert.Equal(Color.red, gauge.color);
			Assert.Equal(0.25f, gauge.fillAmount, 3);
		}

		[Fact]
		public void JoystickKnobFollowsTheDragWithinItsRadiusAndReturnsToZeroOnRelease()
		{
			HostRun.Start("Stage01");
			HostRun.Do("wait 1");	// before the opening dialogue hides the bottom bar
			var stick = HostRun.Find<UIJoyStick>("JoyStick");
			stick.IsActive = true;	// nothing in the stages shows it
			Vector2 sent = Vector2.zero;
			// This keeps the last axis passed to the event, so the release check can see it
			// returned to zero.
			stick.JoyStickEvent = axis => sent = axis;
			HostRun.Do("UIJoyStick.JoyStickDown");
			var knob = stick.JoyStickInfo;
			var centre = UICamera.mainCamera.WorldToScreenPoint(stick.JoyStickBgInfo.position);
			// At 128 pixels a unit, 512 pixels is 4 units, beyond the radius. The knob must stop
			// on the edge at the background height × 0.35, with Axis.x at 1.
			HostRun.Do($"mouse {centre.x + 512} {centre.y}");	// 4 units to the right
			float radius = HostRun.Find<UIBasicSprite>("JoyStickBg").height * 0.35f;
			Assert.Equal(radius, knob.localPosition.x, 3);
			Assert.Equal(0f, knob.localPosition.y, 3);
			Assert.Equal(1f, stick.Axis.x, 3);
			// A drag of 0.1 × radius units, times 128 pixels, is a tenth of the radius. It stays
			// inside the circle, so Axis.y reads 0.1.
			HostRun.Do($"mouse {centre.x} {centre.y + 0.1f * 128 * radius}");	// a small drag up stays where dragged
			Assert.Equal(0.1f, stick.Axis.y, 2);
			HostRun.Do("UIJoyStick.JoyStickUp", $"mouse {centre.x} {centre.y} up");
			Assert.Equal(Vector3.zero, knob.localPosition);
			Assert.Equal((Vector2.zero, Vector2.zero), (stick.Axis, sent));	// released: the stick stops what it drives
		}

		[Fact]
		public void StageNumberEffectShowsDigitsPlaysChainsAndTheStageWaitsForIt()
		{
			HostRun.Start("Home");
			// Answering yes to the Home dialog leads into stage 01, where the chains play.
			var s = HostRun.Do("wait 4", "Home.OnDialogYes", "wait 2", "look");
			Assert.Contains("[anim] Chains: play", s);
			// The two digits of 01 are checked on their own images, with the ones digit in
			// StageId1.
			Assert.Contains("image StageId1: number_1", s);	// stage 01: ones digit first
			Assert.Contains("image StageId10: number_0", s);
			Assert.Equal(1f, CameraFade.Alpha);	// the stage's fade-in waits for the chains
			var cover = Host.Commands.Find("[CameraFade]").GetComponents<MonoBehaviour>()[0];
			// The first MonoBehaviour on [CameraFade] must hold loadingalpha at 0 while the fade
			// itself stays at 1.
			Assert.Equal(0f, (float)Host.Build.Get(cover, "loadingalpha"));
			HostRun.Do("wait 2");
			// Two seconds later the chains are hidden and the stage has faded in.
			Assert.False(Host.Commands.Find("Chains").activeSelf);
			Assert.Equal(0f, CameraFade.Alpha);
		}

		[Fact]
		public void ClearDustPlaysItsParticlesWhenShown()
		{
			HostRun.Start("Stage01");
			var dust = Host.Commands.Find("Dust");
			HostRun.Do(HostRun.Stage01ToClosingLine);
			Assert.False(dust.GetComponent<ParticleSystem>().isPlaying);
			// The closing line is sent once, then time steps by 0.033 seconds, up to 89 steps,
			// until Dust becomes active.
			for (int i = 0; i < 90 && !dust.activeSelf; i++) HostRun.Do(i == 0 ? "UITextWindow.OnSend" : "wait 0.033");
			Assert.True(dust.activeSelf);
			Assert.True(dust.GetComponent<ParticleSystem>().isPlaying);
		}

		[Fact]
		public void CreditTypewriterTypesShowsAllOnTapThenClearsAndRaisesItsEvent()
		{
			HostRun.Start("Result");
			var typed = HostRun.Do("wait 4.5", "look");
			// At 4.5 seconds only part of the credit text is typed, and the shadow label shows the
			// same part.
			Assert.Contains("label CreditText: Thank y", typed);
			Assert.DoesNotContain("Thank you for playing!", typed);
			Assert.Contains("label CreditTextShadow: Thank y", typed);	// the copy follows its base
			// The first tap shows the whole text at once.
			Assert.Contains("label CreditText: Thank you for playing!", HostRun.Do("tap CreditText", "look"));
			// The second tap clears the text. The review text and the home button that follow
			// match what Result.OnNotReview brings.
			var cleared = HostRun.Do("tap CreditText", "wait 1", "look");
			Assert.DoesNotContain("label CreditText:", cleared);
			Assert.DoesNotContain("ReviewText", cleared);	// its event: Result.OnNotReview
			Assert.Contains("sprite Home: btn_home\n", cleared.Replace("\r", ""));
		}
	}
}
