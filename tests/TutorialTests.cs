using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class TutorialTests
    {
        static string BoxText()
        {
            GameObject text = Commands.FindActive("Dialogue Text");
            return text == null ? null : text.GetComponent<TextMesh>().text;
        }

        [Fact]
        public void TesterShowsTheCurrentLanguagesTextAndLSwitchesTheLanguage()
        {
            Play.Start(scene: "Tester");
            Host.Step();
            Tester tester = Commands.FindActive("Tester").GetComponent<Tester>();

            Commands.Tap("Show");
            Assert.Equal(tester.farsiText, BoxText());
            Host.Key(KeyCode.L);
            Host.Step();
            Assert.Equal("en", SytaVel.Localization.Instance.CurrentStringTable.languagePostfix);
            Commands.Tap("Show");
            Assert.Equal(tester.enText, BoxText());

            Commands.Tap("Dialogue Box");
            Assert.Null(BoxText());
        }
    }
}
