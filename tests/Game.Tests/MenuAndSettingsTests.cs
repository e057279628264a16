/*
 * Tests the main menu, its loading canvas and the settings window. Each test assembles a small
 * object tree with Make or inside Host.Build, calls the component methods the UI would call, and
 * checks AudioSource, Screen, QualitySettings, sprites and active states. MusicSettings and
 * GraphicSettings are shared builders: each wires sliders or dropdowns to the component's setters
 * and runs one frame, after which the saved values are shown. GameData written and read through
 * BinarySerializer carries the settings between the components and the test.
 */
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The main menu with its loading canvas, and the settings window: music, graphics, tabs, hovers.
/// </summary>
public class MenuAndSettingsTests : GameTest
{
    [Fact]
    public void PlayShowsTheLoadingCanvasWhichLoadsTheSceneWithProgressAndQuitQuits()
    {
        bool houseBuilt = false;
        Host.RegisterScene("Menu", null);
        // The House callback records whether that scene was actually built after loading.
        Host.RegisterScene("House", () => houseBuilt = true);
        MenuButtonGame menu = null;
        SceneLoading loading = null;
        Host.Build(() =>
        {
            var canvas = Make("LoadSceneCanvas", null, false);
            loading = canvas.AddComponent<SceneLoading>();
            loading.sceneID = 1;
            loading.loadingtImg = Image("Circle", canvas.transform);
            loading.progressText = Text("Progress", canvas.transform);
            menu = Make("Menu").AddComponent<MenuButtonGame>().Set("LoadSceneCanvas", canvas.AddComponent<Canvas>());
        });
        // The time scale is zeroed first so the test can see Play restore it to 1.
        Time.timeScale = 0;
        menu.Play();

        Assert.True(loading.gameObject.activeSelf);
        Assert.Equal(1, Time.timeScale);
        // Progress reads 1% right after Play and 31% after two frames; three more frames finish
        // loading and make House the active scene.
        Assert.Equal("1%", loading.progressText.text);
        Host.Frame();
        Host.Frame();
        Assert.Equal("31%", loading.progressText.text);
        for (int i = 0; i < 3; i++) Host.Frame();
        Assert.Equal("House", SceneManager.GetActiveScene().name);
        Assert.True(houseBuilt);

        menu.Quit();
        Assert.True(Host.QuitRequested);
    }

    /// <summary>
    /// The volume slider sits on the same object as the AudioSource and VolumeValue, while the
    /// other three sliders get their own objects. Texts named Volume, Pitch, Stereo and Blend fill
    /// the matching textMusic fields, which TextOf later reads back.
    /// </summary>
    private static (VolumeValue, AudioSource) MusicSettings()
    {
        VolumeValue volume = null;
        Host.Build(() =>
        {
            var settings = Make("Music");
            var audio = settings.AddComponent<AudioSource>();
            volume = settings.AddComponent<VolumeValue>();
            volume.sliderVolume = settings.AddComponent<Slider>();
            volume.sliderPitch = Make("Pitch").AddComponent<Slider>();
            volume.sliderStereo = Make("Stereo").AddComponent<Slider>();
            volume.sliderBlend = Make("Blend").AddComponent<Slider>();
            volume.sliderVolume.onValueChanged.AddListener(volume.SetVolume);
            volume.sliderPitch.onValueChanged.AddListener(volume.SetPitch);
            volume.sliderStereo.onValueChanged.AddListener(volume.SetStereo);
            volume.sliderBlend.onValueChanged.AddListener(volume.SetBlend);
            foreach (string text in new[] { "Volume", "Pitch", "Stereo", "Blend" })
            {
                volume.Set("textMusic" + text, Text(text));
            }
        });
        Host.Frame();
        return (volume, volume.GetComponent<AudioSource>());
    }

    private static string TextOf(string name) => Find<TextMeshProUGUI>(name).text;

    [Fact]
    public void MusicSettingsShowTheSavedValuesChangeResetSaveAndRestoreDefaults()
    {
        BinarySerializer.Serialize(new GameData { MusicVolume = 0.5f, MusicPitch = 1.5f, MusicStereo = -1, MusicBlend = 1 });
        var (volume, audio) = MusicSettings();
        Assert.Equal((0.5f, 1.5f, -1f, 1f), (audio.volume, audio.pitch, audio.panStereo, audio.spatialBlend));
        Assert.Equal(0.5f, volume.sliderVolume.value);
        // Volume shows as a percentage (0.5 gives "50%"), pitch as its value with a percent sign,
        // stereo −1 as "L" and blend 1 as "3D".
        Assert.Equal(("50%", "1.5%", "L", "3D"), (TextOf("Volume"), TextOf("Pitch"), TextOf("Stereo"), TextOf("Blend")));

        // Stereo 1 shows "R" and blend 0.5 shows "2D/3D". ResetVolume changes only the volume, to
        // 0.15, so pitch 1.5 and the other values are saved unchanged.
        volume.sliderStereo.value = 1;
        volume.sliderBlend.value = 0.5f;
        volume.ResetVolume();
        Assert.Equal((0.15f, 1f), (audio.volume, audio.panStereo));
        Assert.Equal(("15%", "R", "2D/3D"), (TextOf("Volume"), TextOf("Stereo"), TextOf("Blend")));
        volume.SaveVolume();
        var saved = BinarySerializer.Deserialize();
        Assert.Equal((0.15f, 1.5f, 1f, 0.5f), (saved.MusicVolume, saved.MusicPitch, saved.MusicStereo, saved.MusicBlend));

        // Restore sets pitch 1, stereo 0 ("L/R") and blend 0 ("2D"), and writes pitch 1 to the
        // save.
        Make("Restore").AddComponent<ClickRestore>().Set("volume", volume).Restore();
        Assert.Equal((1f, 0f, 0f), (audio.pitch, audio.panStereo, audio.spatialBlend));
        Assert.Equal(("1%", "L/R", "2D"), (TextOf("Pitch"), TextOf("Stereo"), TextOf("Blend")));
        Assert.Equal(1f, BinarySerializer.Deserialize().MusicPitch);

        // A settings file holding anything but the save models is refused before it is built.
        using (var file = File.Create(Application.dataPath + "/09B475A0D26C4516F41904BC66BC9EC9.dll2"))
        {
            // The stream is valid BinaryFormatter data holding an ArrayList, so the exception must
            // come from the type check rather than from a corrupt file.
            new BinaryFormatter().Serialize(file, new System.Collections.ArrayList { 1 });
        }
        Assert.Throws<SerializationException>(() => BinarySerializer.Deserialize());
    }

    [Fact]
    public void SavedMusicIsAppliedInTheGame()
    {
        BinarySerializer.Serialize(new GameData { MusicVolume = 0.4f, MusicPitch = 0.8f, MusicStereo = 0.5f, MusicBlend = 0.2f });
        var music = Make("Music");
        var audio = music.AddComponent<AudioSource>();
        // After one frame, InitAudioLoad applies all four saved values to the AudioSource on its
        // own object.
        music.AddComponent<InitAudioLoad>();
        Host.Frame();
        Assert.Equal((0.4f, 0.8f, 0.5f, 0.2f), (audio.volume, audio.pitch, audio.panStereo, audio.spatialBlend));
    }

    private static GraphicGame GraphicSettings()
    {
        GraphicGame graphics = null;
        Host.Build(() =>
        {
            graphics = Make("Graphics").AddComponent<GraphicGame>();
            var resolution = Make("Resolution").AddComponent<Dropdown>();
            var quality = Make("Quality").AddComponent<Dropdown>();
            // The quality dropdown gets four options, and each dropdown is wired to the matching
            // setter.
            quality.AddOptions(new System.Collections.Generic.List<string> { "Low", "Medium", "High", "Ultra" });
            resolution.onValueChanged.AddListener(graphics.SetResolution);
            quality.onValueChanged.AddListener(graphics.SetQuality);
            graphics.Set("resolutionDropdown", resolution).Set("qualityDropdown", quality);
        });
        Host.Frame();
        return graphics;
    }

    [Fact]
    public void GraphicsListTheResolutionsLoadTheSavedChoiceAndSaveIt()
    {
        var graphics = GraphicSettings();
        var resolution = Find<Dropdown>("Resolution");
        Assert.Equal(new[] { "1280x720 60Hz", "1600x900 60Hz", "1920x1080 60Hz" }, resolution.options.ConvertAll(o => o.text));
        // Resolutions are listed as "width x height refresh-rate Hz", and by default the last
        // entry, index 2, is chosen along with quality 2 and full screen.
        Assert.Equal((2, 2, true), (resolution.value, QualitySettings.GetQualityLevel(), Screen.fullScreen));

        resolution.value = 0;
        graphics.SetFullScreen(false);
        graphics.SaveGraphics();
        Assert.Equal(1280, Screen.width);

        // After a reset the screen is put back into full screen, so the reloaded windowed choice
        // must come from the save.
        Host.Reset();
        Screen.fullScreen = true;
        GraphicSettings();
        Assert.Equal((0, 2, false), (Find<Dropdown>("Resolution").value, Find<Dropdown>("Quality").value, Screen.fullScreen));
    }

    [Fact]
    public void SettingsWindowOpensClosesAndItsTabsSwitchPages()
    {
        var game = Make("Game").AddComponent<Canvas>();
        var settings = Make("Settings", null, false).AddComponent<Canvas>();
        var click = Make("ClickSetting").AddComponent<ClickSetting>().Set("game", game).Set("settings", settings);
        // Opening the settings hides the game canvas and shows the settings canvas; CloseSettings
        // reverses both.
        click.OpenSettings();
        Assert.Equal((false, true), (game.gameObject.activeSelf, settings.gameObject.activeSelf));

        Sprite idle = new Sprite { name = "idle" }, hover = new Sprite { name = "hover" }, active = new Sprite { name = "active" };
        TabGroup group = null;
        GameObject[] pages = { Make("PageGame"), Make("PageGraphics") };
        Host.Build(() =>
        {
            group = Make("Tabs", settings.transform).AddComponent<TabGroup>().Set("tabIdle", idle).Set("tabHover", hover)
                .Set("tabActive", active).Set("pageSettings", new System.Collections.Generic.List<GameObject>(pages));
            foreach (string name in new[] { "TabGame", "TabGraphics" })
            {
                Image(name, group.transform).gameObject.AddComponent<TabButton>().Set("tabGroup", group);
            }
        });
        Host.Frame();
        var tabGraphics = Find<TabButton>("TabGraphics");
        // After the first frame only the first page is active.
        Assert.Equal((true, false), (pages[0].activeSelf, pages[1].activeSelf));

        // Hover gives the tab its hover sprite. A click gives it the active sprite and shows the
        // page at the tab's position, here the second.
        tabGraphics.OnPointerEnter(new PointerEventData());
        Assert.Equal("hover", tabGraphics.GetComponent<Image>().sprite.name);
        tabGraphics.OnPointerClick(new PointerEventData());
        Assert.Equal("active", tabGraphics.GetComponent<Image>().sprite.name);
        Assert.Equal((false, true), (pages[0].activeSelf, pages[1].activeSelf));

        click.CloseSettings();
        Assert.Equal((true, false), (game.gameObject.activeSelf, settings.gameObject.activeSelf));
    }

    [Fact]
    public void HoverColoursTheTextAndShowsTheHelpCanvas()
    {
        var text = Text("Play");
        var colour = text.gameObject.AddComponent<MouseOverColor>();
        Host.Frame();
        colour.OnMouseEnter();
        // Entering sets the colour (78, 181, 243) / 255 at full alpha, and exiting sets it back to
        // white.
        Assert.Equal(new Color(78f / 255f, 181f / 255f, 243f / 255f, 1f), text.color);
        colour.OnMouseExit();
        Assert.Equal(Color.white, text.color);

        var help = Make("Help", null, false).AddComponent<Canvas>();
        var hover = Make("Attack").AddComponent<MouseEnterAndExit>().Set("canvasSpecificHelp", help);
        int entered = 0;
        hover.onPointerEnter = new UnityEvent();
        hover.onPointerExit = new UnityEvent();
        hover.onPointerEnter.AddListener(() => entered++);
        // Entering invokes the assigned event once and shows the help canvas, and exiting hides
        // the canvas again.
        hover.OnPointerEnter(new PointerEventData());
        Assert.Equal((1, true), (entered, help.gameObject.activeSelf));
        hover.OnPointerExit(new PointerEventData());
        Assert.False(help.gameObject.activeSelf);
    }
}
