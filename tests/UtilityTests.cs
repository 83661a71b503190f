/*
 * Checks the utility layer for unit creation, the persistent unit-ID registry kept in a config
 * file, asset loading, helper methods and faction setup. Stage.Loaded starts a fresh run, and
 * Restart keeps the config folder across it so the ID file can be read back. The ID tests write
 * malformed and conflicting lines straight into the file to check which entries survive a reload.
 */
using System;
using System.IO;
using System.Linq;
using BepInEx;
using DM;
using Landfall.TABS;
using RunicSpellsUtilities;
using UnityEngine;
using Xunit;
using Uti = RunicSpellsUtilities.UTISeal.Uti;

public class UtilityTests
{
    static string IdFile => Path.Combine(Paths.ConfigPath, "ExpansionaryUnitIDs.cfg");

    /// <summary>Starts the game afresh, as a new run would, keeping the config folder.</summary>
    static void Restart()
    {
        // Stage.Loaded resets ConfigPath, so it is saved first and put back afterwards.
        var config = Paths.ConfigPath;
        Stage.Loaded();
        Paths.ConfigPath = config;
    }

    static UnitBlueprint Template(string name)
    {
        var unit = ScriptableObject.CreateInstance<UnitBlueprint>();
        unit.Entity.Name = name;
        return unit;
    }

    [Fact]
    public void UnitsKeepTheirIdsAcrossRunsAndANameIsCreatedOncePerRun()
    {
        Stage.Loaded();
        var faction = ScriptableObject.CreateInstance<Faction>();
        var knight = Uti.CreateUnit("Rune Knight", Template("t"), faction, null);
        var mage = Uti.CreateUnit("Rune Mage", Template("t"), null, null);
        // The first new unit gets ID 1 in database -2.
        Assert.Equal(new DatabaseID(-2, 1), knight.Entity.GUID);
        Assert.Equal(new[] { knight }, faction.Units);
        Assert.Same(mage, FhpSLib.HelpLibrary.m_unitBlueprints[mage.Entity.GUID]);
        // A name already created this run gives null instead of a second unit.
        Assert.Null(Uti.CreateUnit("Rune Knight", Template("t"), null, null));

        Restart();
        // The order is reversed after the restart, but each name gets back the ID it was given
        // before.
        Assert.Equal(2, Uti.CreateUnit("Rune Mage", Template("t"), null, null).Entity.GUID.id);
        Assert.Equal(1, Uti.CreateUnit("Rune Knight", Template("t"), null, null).Entity.GUID.id);
        // Lines starting with # are not entries. Exactly two entries show that recreating a unit
        // does not append it again.
        Assert.Equal(2, File.ReadAllLines(IdFile).Count(l => !l.StartsWith("#")));
    }

    [Fact]
    public void WithoutATemplateTheUnitIsTheTribalClubStrippedAndRegistered()
    {
        Stage.Loaded();
        var unit = Uti.CreateUnit("Rune Squire", null, null, null);
        Assert.Equal("Rune Squire", unit.Entity.Name);
        Assert.Null(unit.m_props);
        Assert.Null(unit.RightWeapon);
        Assert.IsType<Landfall.TABS.AI.Components.Modifiers.KeepRangedDistance>(Assert.Single(unit.MovementComponents));
        Assert.Contains(unit, ContentDatabase.Instance().UserUnitBlueprints);
        Assert.Same(unit, SLMATool.SLMADic["Rune Squire"]);
        // The source blueprint keeps its weapon, so the stripping applies only to the copy.
        Assert.NotNull(((UnitBlueprint)SLMALoader.SDic["blueprints"]["UNIT_TRIBAL_CLUB"]).RightWeapon);
    }

    [Fact]
    public void PersistentIdRules()
    {
        Stage.Loaded();
        Assert.Throws<ArgumentException>(() => Uti.GetPersistentUnitID(""));
        // Tabs, backslashes and a newline in a name must survive a line-based, tab-separated file.
        string odd = "tab\there\\n back\\slash\nline";
        int oddId = Uti.GetPersistentUnitID(odd);
        Assert.Contains(File.ReadAllLines(IdFile), l => l.EndsWith("\t" + oddId));

        int mover = Uti.GetPersistentUnitID("Mover");
        // Appended lines: no tab, an empty name, ID 0, a second ID for Mover, a copy of oddId, and
        // a non-numeric ID.
        File.AppendAllLines(IdFile, new[] { "no tab", "\t7", "Low\t0", "Mover\t9", "Twin\t" + oddId, "Bad\tx" });
        Restart();
        Assert.True(Uti.TryGetPersistentUnitID(odd, out int back));
        Assert.Equal(oddId, back);
        // The entry with ID 0, the entry that reuses a taken ID and the unparsable entry are all
        // dropped.
        Assert.False(Uti.HasPersistentUnitID("Low") || Uti.HasPersistentUnitID("Twin") || Uti.HasPersistentUnitID("Bad"));
        // The first entry for a name wins over a later duplicate.
        Assert.Equal(mover, Uti.GetPersistentUnitID("Mover"));

        // A saved ID that another unit now holds moves to a free one.
        var intruder = Template("Intruder");
        FhpSLib.HelpLibrary.m_unitBlueprints.Add(new DatabaseID(-2, mover), intruder);
        int moved = Uti.GetPersistentUnitID("Mover");
        Assert.NotEqual(mover, moved);
        // The new ID also avoids IDs the file already holds.
        Assert.NotEqual(oddId, moved);
        Assert.Contains("Mover\t" + moved, File.ReadAllLines(IdFile));

        // The file is read once a run.
        File.AppendAllLines(IdFile, new[] { "Late\t50" });
        Assert.False(Uti.HasPersistentUnitID("Late"));

        // A registry that cannot be read is read again later, and not overwritten meanwhile.
        Restart();
        // FileShare.None keeps the registry from being read while a new name is requested.
        using (new FileStream(IdFile, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
            Uti.GetPersistentUnitID("Locked out");
        // After the lock is released, the saved entry is still there, both in memory and in the
        // file.
        Assert.Equal(moved, Uti.GetPersistentUnitID("Mover"));
        Assert.Contains("Mover\t" + moved, File.ReadAllLines(IdFile));
    }

    [Fact]
    public void LoadersHelpersAndFactions()
    {
        Stage.Loaded();
        var icon = Uti.LoBuTex2Sprite("itemicon");
        Assert.Equal(FilterMode.Point, icon.texture.filterMode);
        Assert.Equal(64f, icon.rect.width);
        Assert.Null(Uti.LoBuGaOb("NoSuchPrefab"));
        // Asking for an audio clip under the texture's name gives null, not a wrong-typed asset.
        Assert.Null(Uti.LoBuAudioClip("itemicon"));
        var uti = new GameObject("Utilities").AddComponent<Uti>();
        Assert.NotNull(uti.LoadBundle("runicspellsassetbundle").LoadAsset<Material>("BlueFireIceMaterial"));
        Assert.Null(uti.LoadBundle("missing"));

        var boxed = Uti.PrimitiveHelper.CreatePrimitive(PrimitiveType.Cube, true);
        var bare = Uti.PrimitiveHelper.CreatePrimitive(PrimitiveType.Cube, false);
        Assert.NotNull(boxed.GetComponent<BoxCollider>());
        Assert.Null(bare.GetComponent<Collider>());
        // Cubes without a collider share one mesh across calls.
        Assert.Same(bare.GetComponent<MeshFilter>().sharedMesh, Uti.PrimitiveHelper.CreatePrimitive(PrimitiveType.Cube, false).GetComponent<MeshFilter>().sharedMesh);

        var parent = new GameObject("Parent").transform;
        parent.position = new Vector3(1f, 0f, 0f);
        var empty = Uti.GameObjectHelper.InstantiateEmpty("Empty", new Vector3(3f, 2f, 1f), Quaternion.identity, parent);
        Assert.Same(parent, empty.transform.parent);
        // The given position is in world space: the parent sits at (1,0,0), yet the child is at
        // (3,2,1).
        Assert.Equal(new Vector3(3f, 2f, 1f), empty.transform.position);

        var inactive = new GameObject("Inactive");
        inactive.transform.SetParent(parent);
        var held = inactive.AddComponent<SpawnObject>();
        inactive.SetActive(false);
        // An existing component on an inactive child is returned instead of a new one being added.
        Assert.Same(held, UTISttc.CatchOrAddComponent(typeof(SpawnObject), parent.gameObject));
        Assert.Equal(new[] { 1, 2 }, new[] { 1 }.AddItem(2));

        var faction = ScriptableObject.CreateInstance<Faction>();
        Uti.SetFaction(faction, false, true, new Color(1f, 0f, 0f), 4);
        // The secret flags are private fields and are read through ForceGetField.
        Assert.Equal(new object[] { false, true, 4 }, new[] { faction.ForceGetField("m_isSecret"), faction.ForceGetField("m_lockSecrets"), faction.index });
        Uti.SetFactionHidden(faction);
        Assert.Equal(true, faction.ForceGetField("m_isSecret"));
    }
}
