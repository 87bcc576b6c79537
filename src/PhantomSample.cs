using UnityEngine;

/// <summary>
/// A sound on its own audio source. Fades change the source's volume over time on the game
/// clock; UpdateFades advances them once a frame.
/// </summary>
public class PhantomSample
{
    //- Samples with a fade in progress.
    protected static PhantomArrayList<PhantomSample> s_pFadingSamples = new PhantomArrayList<PhantomSample>();

    protected AudioSource m_pSource;
    protected float m_fFadeStartTime;
    protected float m_fFadeDuration;
    protected float m_fFadeFrom;
    protected float m_fFadeTo;

    public PhantomSample()
    {
        m_pSource = new GameObject("PhantomSample").AddComponent<AudioSource>();
    }

    public void LoadSound(string name)
    {
        m_pSource.clip = Resources.Load(name) as AudioClip;
    }

    public void Play()
    {
        s_pFadingSamples.Remove(this);
        m_pSource.loop = false;
        m_pSource.volume = 1.0f;
        m_pSource.Play();
    }

    public void Stop()
    {
        s_pFadingSamples.Remove(this);
        m_pSource.Stop();
    }

    /// <summary>
    /// This engine gives each sample one source, so every channel asks the same one.
    /// </summary>
    public bool IsPlaying(int channel)
    {
        return m_pSource.isPlaying;
    }

    /// <summary>
    /// Starts the sound looping, its volume rising from silence to full over fDurationMS.
    /// </summary>
    public void SetFadeIn(float fDurationMS)
    {
        m_pSource.loop = true;
        m_pSource.volume = 0.0f;
        m_pSource.Play();
        StartFade(fDurationMS, 1.0f);
    }

    /// <summary>
    /// Lowers the volume to silence over fDurationMS, then stops the sound.
    /// </summary>
    public void SetFadeOut(float fDurationMS)
    {
        StartFade(fDurationMS, 0.0f);
    }

    protected void StartFade(float fDurationMS, float fFadeTo)
    {
        m_fFadeStartTime = PhantomUtil.PhantomGetTimeMS();
        m_fFadeDuration = fDurationMS;
        m_fFadeFrom = m_pSource.volume;
        m_fFadeTo = fFadeTo;

        if( !s_pFadingSamples.Contains(this) )
        {
            s_pFadingSamples.Add(this);
        }
    }

    public static void UpdateFades()
    {
        for( int i = s_pFadingSamples.Size() - 1; i >= 0; --i )
        {
            PhantomSample sample = s_pFadingSamples[i];
            float t = sample.m_fFadeDuration > 0.0f ? Mathf.Min((PhantomUtil.PhantomGetTimeMS() - sample.m_fFadeStartTime) / sample.m_fFadeDuration, 1.0f) : 1.0f;

            sample.m_pSource.volume = sample.m_fFadeFrom + (sample.m_fFadeTo - sample.m_fFadeFrom) * t;

            if( t >= 1.0f )
            {
                s_pFadingSamples.RemoveAt(i);

                if( sample.m_fFadeTo <= 0.0f )
                {
                    sample.m_pSource.Stop();
                }
            }
        }
    }
}
