/*
 * Checks loading-screen widgets in isolation: each test builds the widget's objects by hand, wires
 * them into the widget, and checks the labels and sprites it fills.
 */
using System.Linq;
using UI.GameUi.Electricity;
using UI.LoadingUi;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class LoadingWidgetTests : SceneTest
    {
        [Fact]
        public void PcuStatusShowsColourLocalizedNameAndProgress()
        {
            var widget = Add<PcuPartStatusWidget>("Status");
            var sprite = Add<UISprite>("StatusSprite", widget);
            var label = Add<UILabel>("StatusLabel", widget);
            var bar = Add<UISprite>("Bar", widget);
            var barLabel = Add<UILabel>("BarLabel", widget);
            // The widget's references are private serialized fields, so they are set by reflection
            // the way a scene file would set them.
            SetField(widget, "_statusSprite", sprite);
            SetField(widget, "_statusLabel", label);
            SetField(widget, "_progressBarFilledSprite", bar);
            SetField(widget, "_progressBarLabel", barLabel);

            widget.SetStatusData(Color.green, "ui-teleport");
            Assert.Equal(Color.green, sprite.color);
            Assert.Equal(Localization.Get("ui-teleport"), label.text);

            widget.SetProgressData("40 / 100", 0.4f);
            Assert.Equal((0.4f, "40 / 100"), (bar.fillAmount, barLabel.text));
        }

        [Fact]
        public void TipTextShowsOneOfTheElevenTipsOnEnable()
        {
            var go = new GameObject("Tip");
            // The object is inactive while the controller is added, so its enable callback runs
            // only once TipText is assigned.
            go.SetActive(false);
            var tip = go.AddComponent<TipTextController>();
            tip.TipText = go.AddComponent<UILabel>();

            go.SetActive(true);
            var tips = Enumerable.Range(0, 11).Select(i => Localization.Get("tip_text_" + i));
            Assert.Contains(tip.TipText.text, tips);
            // A raw key in the label would mean the localized text was not found.
            Assert.DoesNotContain("tip_text", tip.TipText.text);
        }

        [Fact]
        public void VersionLabelShowsTheVersion()
        {
            var version = Add<UiGameVersionLabel>("Version");
            version.VersionLabel = version.gameObject.AddComponent<UILabel>();

            // The label is filled only after a frame has run, so one step comes before the check.
            EngineLoop.Step(0.1f);
            Assert.Equal("V " + Application.version, version.VersionLabel.text);
        }
    }
}
