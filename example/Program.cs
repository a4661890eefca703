using System;
using BusSimulator;
using UnityEngine;

// Plays a short flight on the airplane level: a ground run, take-off, a climb, a turn, a descent,
// back onto the field with the throttle off and into the landing target.
var level = AirplaneLevel.Build(300);
var altitude = level.plane.GetComponent<AltitudeCalculateScript>();

void Fly(float seconds, string what)
{
    for (int frame = 0; frame < seconds * 50; frame++)
        Engine.Frame(0.02f);
    Console.WriteLine($"{what,-20} speed {PlaneController.speed,5:F1}  altitude {altitude.Altitude,4}  position {level.plane.transform.position}");
}

void Axes(float horizontal, float vertical)
{
    Input.SetAxis("Horizontal", horizontal);
    Input.SetAxis("Vertical", vertical);
}

level.throttle.value = 1f;
Fly(6, "ground run");
level.field.SendMessage("OnTriggerExit", level.planeCollider);
Axes(0, -1);
Fly(1, "climb");
Axes(1, 0);
Fly(3, "turn");
Axes(0, 1);
Fly(0.55f, "descent");
Axes(0, 0);
Fly(3, "level");
level.field.SendMessage("OnTriggerEnter", level.planeCollider);
level.throttle.value = 0.05f;
Fly(10, "on the field");
level.target.SendMessage("OnTriggerEnter", level.planeCollider);
Fly(2, "in the target");

bool success = GameObject.Find("LevelSuccess").transform.localPosition == Vector3.zero;
Console.WriteLine(success ? $"Level success: level {GlobalScript.currentLevel}, saved maximum level {GlobalScript.GetMaxLevelNo()}" : "No level success");
return success ? 0 : 1;
