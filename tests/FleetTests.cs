/*
 * Drives area and story runs through GameRun's helpers and checks the player fleet. It covers the
 * ship types and start positions built from the saved slot string, movement toward a tap, and
 * ships lost one at a time with their HP icons and a shield refill. It also checks weapon damage,
 * read by reflection, rising after a loss, and the revive offer, which a watched ad honours and a
 * failed one turns into the end of the run. Each test starts from a fresh save and a seeded game,
 * so the order matters: save the slots, start the run, then play frames.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>The fleet: built from the saved slots, steered by taps, hit, lost ship by ship, revived once by an ad.</summary>
public class FleetTests : GameRun
{
    [Fact]
    public void TheFleetIsBuiltFromTheSavedSlotsAndFliesWhereTapped()
    {
        // The slots must be saved before StartAreaRun, because the fleet is built from them when
        // the run loads; five indices give five ships in that order.
        SaveFleet("0|1|2|3|4");
        StartAreaRun();
        // Each slot index maps to a ship class, checked by type name in slot order: 0 Falcot, 1
        // Beamer, 2 BigShoots, 3 Energy, 4 Foxter.
        Assert.Equal(new[] { "Falcot", "Beamer", "BigShoots", "Energy", "Foxter" }, Fleet.playerShips.Select(s => s.GetType().Name));
        Assert.Equal(5, Fleet.navesVivas);
        Assert.Equal(new Vector3(-3, 0, -15), Fleet.playerShips[1].transform.position); // behind the shield, by slot

        // The shield moves to the tapped point and each ship keeps its slot offset from it; for
        // example, ship 0 ends 3 units behind the shield at (8,0,-8).
        Run("tap 8 -5", "frames 60");
        Assert.Equal(new Vector3(8, 0, -5), Fleet.playerShield.transform.position);
        Assert.Equal(new Vector3(8, 0, -8), Fleet.playerShips[0].transform.position);
        Assert.Equal(new Vector3(14, 0, -12), Fleet.playerShips[4].transform.position);
    }

    [Fact]
    public void ShipsAreLostOneByOneAndTheLastOneOffersARevive()
    {
        SaveFleet("0|2");
        StartAreaRun();
        // The icon list and the second ship are captured before the loss so both can be checked
        // after that ship is gone.
        var images = Get<HPCanvasManager>().shipsImages;
        var last = Fleet.playerShips[1];
        Run("tap 0 30"); // into the enemies' way
        RunUntil(() => Fleet.navesVivas == 1, 9000);
        // Unity's overloaded == reports a destroyed object as null, which is why the check is ==
        // null rather than Assert.Null.
        Assert.True(last == null);
        Assert.Equal("ShipDestroyed", images[1].sprite.name);
        // With one ship still alive, no revive popup appears; the offer comes only with the last
        // loss.
        Assert.Null(Get<GeneralPopUp>());
        Assert.Equal(Fleet.hpSlider.maxValue, Fleet.hpSlider.value, 1); // the shield is healed after a loss

        // LoseFleet keeps tapping up the field until navesVivas reaches 0, and fails after 9000
        // frames.
        LoseFleet();
        Assert.Equal("ShipDestroyed", images[0].sprite.name);
        Assert.Equal("Do you want to revive?", Get<GeneralPopUp>().title.text);
        Assert.True(Get<GeneralPopUp>().siButton.gameObject.activeSelf);
        // The offer stops time without opening the pause menu.
        Assert.Equal(0, Time.timeScale);
        Assert.False(Game.pauseGO.activeSelf);
    }

    [Fact] // a loss strengthens the ships left; the gun's and the energy field's hits grow with them
    public void ALostShipRaisesTheDamageOfTheShipsLeft()
    {
        SaveFleet("0|3|2");
        StartAreaRun();
        // "0|3|2" gives a Falcot in slot 0 and an Energy ship in slot 1. Its EnergyField child is
        // looked up with includeInactive true.
        var gun = Fleet.playerShips[0].GetComponent<Gun>();
        var field = Fleet.playerShips[1].GetComponentsInChildren<EnergyField>(true)[0];
        float gunDamage = Damage(gun), fieldDamage = Damage(field);
        Run("tap 0 30");
        // Waiting for two ships left means exactly one of the three was lost.
        RunUntil(() => Fleet.navesVivas == 2, 9000);
        Assert.True(Damage(gun) > gunDamage);
        Assert.True(Damage(field) > fieldDamage);
    }

    /// <summary>
    /// Reads the non-public instance field named damage on the weapon's runtime type. GetField does
    /// not return private fields declared on a base class, so each weapon type checked here must
    /// declare that field itself.
    /// </summary>
    static float Damage(Weapon weapon) => System.Convert.ToSingle(weapon.GetType()
        .GetField("damage", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(weapon));

    [Fact]
    public void WatchingTheReviveAdBringsTheFleetBack()
    {
        StartAreaRun();
        LoseFleet();
        // Damage taken while the offer is open must not change it; the asserts below show the
        // revive still goes ahead.
        Fleet.AplicarDaño(99); // a hit after the loss offers nothing more
        Press("YesButton");
        Assert.Equal("Prepare to revive!", Get<GeneralPopUp>().title.text);
        Press("OkButton");

        Assert.Null(Get<GeneralPopUp>());
        // Printed counts output lines starting with this text, so exactly one revive ad finished.
        Assert.Equal(1, Printed("[Ads] show revive -> Finished"));
        Assert.Equal(1, Fleet.navesVivas);
        Assert.True(Fleet.GetFirstShip().GetComponent<Gun>().enabled);
        Assert.Equal(1, Time.timeScale);
        // masterVol at 0 dB means the sound is back at its unattenuated level after the revive.
        Assert.Equal(0f, Get<GameAudio>().audioMixer.parameters["masterVol"]);
        // The kill count grows over the next 600 frames, so the revived ship's gun is firing.
        int kills = Game.enemigosMuertosTipo.Count;
        Run("frames 600");
        Assert.True(Game.enemigosMuertosTipo.Count > kills);
    }

    [Fact] // an ad not watched ends the run
    public void ReviveAdNotWatchedEndsTheRun()
    {
        StartAreaRun();
        LoseFleet();
        // The next ad result is set to Failed before Yes is pressed.
        Advertisement.NextResult = ShowResult.Failed;
        Press("YesButton");
        // 130 frames give the end panel time to show.
        Run("frames 130");

        Assert.Equal(0, Fleet.navesVivas);
        Assert.True(Game.endPanelGO.activeSelf);
        Assert.DoesNotContain(Object.FindObjectsOfType<UnityEngine.UI.Text>(), t => t.text == "Prepare to revive!");
    }

    [Fact] // the fleet cannot be hurt while the story's dialogue shows
    public void DamageWhileImmuneIsIgnored()
    {
        // Story level 1 opens with dialogue, during which the fleet is immune.
        StartStoryRun(1);
        float full = Fleet.hpSlider.value;
        Fleet.AplicarDaño(5); // what an enemy's hit calls
        Assert.Equal(full, Fleet.hpSlider.value);

        // Two taps, each after the 70-frame wait for the 1 s guard, then 200 frames bring the next
        // line; the fleet is still immune.
        Run("frames 70", "call StoryTeller.ListenerClick", "call StoryTeller.ListenerClick", "frames 200");
        Assert.Equal("Here they come.", Get<StoryTeller>().texto.text);
        Fleet.AplicarDaño(5);
        Assert.Equal(full, Fleet.hpSlider.value);

        // Closing the last line ends the immunity, so the same 5 damage now lowers the slider.
        Run("frames 70", "call StoryTeller.ListenerClick");
        Fleet.AplicarDaño(5);
        Assert.True(Fleet.hpSlider.value < full);
    }
}
