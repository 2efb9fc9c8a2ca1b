/*
 * Builds the menu and game scenes in code by registering builders with SceneManager, then runs a
 * console loop. Each typed line either clicks a visible scene-loading button or holds keys for a
 * number of frames. After each line, the active objects are printed on one line. The game scene
 * links the HUD, player and enemy, gives each fighter an inactive bullet aimed at the other's
 * collider, and adds inactive pause and end screens. The loop stops when input ends or a quit
 * button sets Application.quit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The start: does Unity's part for the six scripts. It builds the scenes as the scene files would hold
// them, then plays frames from typed input and prints the screen that is shown.
public static class Arena
{
    static void Main(string[] args)
    {
        // With no argument the difficulty is "normal"; any other string goes to the enemy
        // unchecked.
        AddScenes(args.Length > 0 ? args[0] : "normal");
        // LoadScene clears Engine.objects before running the builder, so AddScenes must come first
        // or the load only prints an error.
        SceneManager.LoadScene("Menu");
        Show();
        // After quitting, Show is skipped so nothing is printed past the quit.
        for (string line; !Application.quit && (line = Console.ReadLine()) != null; ) {
            Play(line);
            if (!Application.quit) Show();
        }
    }

    // the build settings: the scenes the game can load
    public static void AddScenes(string difficulty)
    {
        SceneManager.scenes["Menu"] = Menu;
        // The lambda captures the difficulty, so every reload of Game rebuilds with the same one.
        SceneManager.scenes["Game"] = () => Game(difficulty);
    }

    static void Menu()
    {
        // The quit button keeps its Scene unset.
        Add<SceneLoader>("play", null).Scene = "Game";
        Add<SceneLoader>("quit", null);
    }

    static void Game(string difficulty)
    {
        // Show prints objects in creation order, so this order is the order of the HUD line.
        var hud = Add<ActionGround>("HUD", null);
        GameObject h = hud.gameObject;
        hud.Clock = Add<Text>("Clock", h);
        Player player = hud.player = Add<Player>("Player", h, -5, -3.4f);
        hud.PlayerHP = Add<Text>("PlayerHP", h);
        hud.PlayerAmmo = Add<Text>("PlayerAmmo", h);
        hud.UltCooldown = Add<Text>("UltCooldown", h);
        Enemy enemy = hud.enemy = Add<Enemy>("Enemy", h, 5, -3.2f);
        hud.EnemyHP = Add<Text>("EnemyHP", h);

        player.Bossman = enemy;
        player.MoveVelocity = 5;
        player.JumpVelocity = 10;
        player.gravity = 20;
        // Each template's target is a collider added to the opposing object, a one-unit box round
        // that object's position.
        player.bullet = BulletTemplate(player, enemy.gameObject.AddComponent<Collider2D>());
        enemy.player = player;
        enemy.MoveVelocity = 2;
        enemy.Difficulty = difficulty;
        enemy.bullet = BulletTemplate(enemy, player.gameObject.AddComponent<Collider2D>());

        // Screen returns the body text; its parent is the screen's root object, which is the thing
        // shown or hidden.
        hud.PauseScreen = Screen("PauseScreen", "Paused").transform.parent.gameObject;
        Text body = Screen("EndScene", "");
        hud.EndScene = body.transform.parent.gameObject.AddComponent<EndGame>();
        hud.EndScene.Body = body;
    }

    static T Add<T>(string name, GameObject parent, float x = 0, float y = 0) where T : Component, new()
    {
        var o = new GameObject(name);
        // A null parent leaves the object at the root.
        o.transform.parent = parent?.transform;
        o.transform.position = new Vector3(x, y, 0);
        // Transform is always components[0], so T is the second component and the first
        // MonoBehaviour that Show finds.
        return o.AddComponent<T>();
    }

    static Bullet BulletTemplate(Component shooter, Collider2D target)
    {
        var bullet = Add<Bullet>("bullet", shooter.gameObject);
        // Inactive, so Frame never runs it and Show never prints it.
        bullet.gameObject.SetActive(false);
        bullet.target = target;
        bullet.velocity = 10;
        bullet.deathtime = 2;
        return bullet;
    }

    // an inactive screen with its text and a button back to the menu
    static Text Screen(string name, string text)
    {
        var screen = new GameObject(name);
        // The screen starts inactive, so its menu button is not activeInHierarchy and can't be
        // clicked until the screen is shown.
        screen.SetActive(false);
        Text body = Add<Text>("Body", screen);
        body.text = text;
        Add<SceneLoader>("menu", screen).Scene = "Menu";
        return body;
    }

    // one typed line: a button of the screen shown, or the keys to hold and for how many frames
    public static void Play(string line)
    {
        // Matching ignores case and surrounding spaces, so " Play " clicks the play button.
        GameObject button = Engine.objects.FirstOrDefault(o => o.activeInHierarchy
            && o.GetComponent<SceneLoader>() != null && o.name.Equals(line.Trim(), StringComparison.OrdinalIgnoreCase));
        if (button != null) {
            // the buttons' OnClick, as the scene files wire them
            if (button.name == "quit") button.GetComponent<SceneLoader>().Quit();
            else button.GetComponent<SceneLoader>().LoadScene();
            return;
        }
        // The last number wins: "w d 5" holds W and D for 5 frames, and an empty line runs one
        // frame with no keys.
        int frames = 1;
        var keys = new HashSet<KeyCode>();
        foreach (string word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries)) {
            if (int.TryParse(word, out int n)) frames = n;
            else if (word.All(c => "WADXCP".Contains(char.ToUpper(c))))
                keys.UnionWith(word.Select(c => Enum.Parse<KeyCode>(c.ToString(), true)));
            else {
                // An unknown word aborts the line before the held keys change or any frame runs.
                Console.WriteLine("unknown: " + word);
                return;
            }
        }
        // The keys stay held for every frame of this line only; the next line replaces the set.
        Input.held = keys;
        for (int i = 0; i < frames; i++) Engine.Frame();
    }

    static void Show()
    {
        // Each object shows only its first MonoBehaviour: text as is, a button in brackets, a
        // fighter with its position.
        var shown = Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<MonoBehaviour>() switch {
            Text t => t.text,
            SceneLoader => "[" + o.name + "]",
            Player or Enemy => o.name + " at " + o.transform.position,
            _ => null
        });
        // Null and empty texts are dropped, so hidden or blank bodies leave no gap.
        Console.WriteLine(string.Join(" | ", shown.Where(s => !string.IsNullOrEmpty(s))));
    }
}
