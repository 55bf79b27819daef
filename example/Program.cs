// The start: plays Unity's part. Builds the scene, then reads typed lines until input ends: the keys held
// (w a s d), tab, click (left), rclick (right), "mouse X Y", and how many frames to run them for, 50 a
// second. After each line it prints what the screen shows.
using System;
using System.Linq;
using UnityEngine;

GameObject player = Scene.Build();
PlayerInventory inventory = player.GetComponent<PlayerInventory>();
Scene.Run(1);
Show();

string line;
while ((line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    int frames = 1;
    for (int i = 0; i < words.Length; i++)
    {
        switch (words[i])
        {
            case "w": case "a": case "s": case "d": Input.held.Add(Enum.Parse<KeyCode>(words[i], true)); break;
            case "tab": Input.pressed.Add(KeyCode.Tab); break;
            case "click": Input.clicked[0] = true; break;
            case "rclick": Input.clicked[1] = true; break;
            case "mouse": Input.mousePosition = new Vector3(float.Parse(words[++i]), float.Parse(words[++i])); break;
            default: int.TryParse(words[i], out frames); break;
        }
    }
    Scene.Run(frames);
    Input.held.Clear();
    Show();
}

void Show()
{
    PlayerMovement movement = player.GetComponent<PlayerMovement>();
    PlayerStats stats = player.GetComponent<PlayerStats>();
    string moving = player.GetComponent<Animator>().GetBool("IsMoving") ? "moving" : "standing";
    Console.WriteLine($"player at {(Vector2)player.transform.position} facing {movement.LookDir}, {moving}; gold {stats.GetGold()}, exp {stats.GetExp()}; bag {(inventory.opened ? "open" : "closed")}");
    if (inventory.opened)
    {
        Console.WriteLine("  bag: " + string.Join(" | ", inventory.UiInventory.inventorySlotTexts.Select(t => t.text == "" ? "-" : t.text)));
        Console.WriteLine("  worn: " + string.Join(" | ", inventory.UiInventory.equipmentSlotTexts.Select(t => t.text == "" ? "-" : t.text)));
    }
}
