/*
 * Holds audio options, vibrato points and a frequency rate that defaults to 44100, with setters
 * that return this so calls can be chained.
 */
using UnityEngine;

public class LeanAudioOptions
{
    public Vector3[] vibrato;
    public int frequencyRate = 44100;

    public LeanAudioOptions setFrequency(int frequencyRate)
    {
        this.frequencyRate = frequencyRate;
        return this;
    }

    public LeanAudioOptions setVibrato(Vector3[] vibrato)
    {
        this.vibrato = vibrato;
        return this;
    }
}
