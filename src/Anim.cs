/*
 * Serializable pair that groups an Animator with a Renderer for Inspector assignment.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Anim
{
    public Animator animator;
    public Renderer r;
}
