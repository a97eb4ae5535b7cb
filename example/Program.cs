/*
 * Reads commands from standard input until it ends, splits each line on spaces and passes the
 * first word's action to the Scene or to Host. Every command except wait, show and unknown ones
 * ends by running at least one frame, so the scripts' Update sees it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// The player's part: builds the scene, then turns each typed line into touches, keys, clicks,
// hits and time.
var scene = new Scene();
Console.WriteLine("commands: wait S | axis NAME V | key K | click NAME | trigger OBJECT TAG | collide OBJECT TAG | damage OBJECT AMOUNT | show OBJECT");
string line;
while ((line = Console.ReadLine()) != null) {
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    try {
        switch (words.Length > 0 ? words[0] : "") {
            case "wait": Host.Run(float.Parse(words[1])); break;
            case "axis": ETCInput.SetAxis(words[1], float.Parse(words[2])); Host.Frame(); break;
            // The key is held for one frame and released in the next, so GetKeyDown is true
            // exactly once.
            case "key": Host.Frame(words[1]); Host.Frame(); break;
            case "click": scene.Click(words[1]); break;
            case "trigger": scene.Trigger(words[1], words[2]); break;
            case "collide": scene.Collide(words[1], words[2]); break;
            case "damage": scene.Damage(words[1], float.Parse(words[2])); break;
            case "show": Console.WriteLine(scene.Show(words[1])); break;
            default: Console.WriteLine("unknown command: " + line); break;
        }
    } catch (KeyNotFoundException) {
        Console.WriteLine("unknown object: " + line);
    }
}
