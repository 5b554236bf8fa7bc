/// <summary>
/// Models a timed token with a byte id, an owner seat and a state of invalid, run, pause or stop.
/// Run works from any state, Pause and Stop only from run, and Resume only from pause. Update adds
/// elapsed time only while running. CheckTimer stays true while the elapsed time is below the time
/// length. State changes, owner assignment and running updates set the dirty flag, while the time
/// setters do not. SerializeFrom overwrites every field from another token.
/// </summary>
public class Token
{
    private byte m_iID = 0;
    private float m_fTimeLen = 0.0f;
    private float m_fPassTime = 0.0f;
    private bool m_bDirty = false;
    private int m_iOwner = -1;
    /// <summary>
    /// A new token starts invalid, so Update ignores it until Run is called.
    /// </summary>
    private byte m_State = (byte)STOKENTATE.TS_INVALID;

    public Token( int iID )
    {
        // The cast keeps only the low 8 bits; for example, 300 becomes 44.
        this.m_iID = ( byte )iID;
    }

    public void SerializeTo()
    { 
    }

    /// <summary>
    /// The dirty flag is copied too, so the result mirrors the source rather than being marked
    /// changed.
    /// </summary>
    public void SerializeFrom( Token token )
    {
        this.m_iID = token.m_iID;
        this.m_iOwner = token.m_iOwner;
        this.m_State = token.m_State;
        this.m_fTimeLen = token.m_fTimeLen;
        this.m_fPassTime = token.m_fPassTime;
        this.m_bDirty = token.m_bDirty;
    }

    public byte GetID()
    {
        return this.m_iID;
    }

    public int GetSeatNo()
    {
        return this.m_iOwner;
    }

    public bool IsInvalid()
    {
        return (this.m_State == (byte)STOKENTATE.TS_INVALID);
    }

    public bool IsRun()
    {
        return (this.m_State == (byte)STOKENTATE.TS_RUN);
    }

    public bool IsPause()
    {
        return (this.m_State == (byte)STOKENTATE.TS_PAUSE);
    }

    public bool IsStop()
    {
        return (this.m_State == (byte)STOKENTATE.TS_STOP);
    }

    /// <summary>
    /// Run applies from any state, including stop, and does not reset the elapsed time.
    /// </summary>
    public void Run()
    {
        this.m_State = (byte)STOKENTATE.TS_RUN;
        this.Dirty( true );
    }

    public void Pause()
    {
        if (this.IsRun())
        {
            this.m_State = (byte)STOKENTATE.TS_PAUSE;
            this.Dirty( true );
        }
    }

    public void Stop()
    {
        if (this.IsRun())
        {
            this.m_State = (byte)STOKENTATE.TS_STOP;
            this.Dirty( true );
        }
    }

    public void Resume()
    {
        if (this.IsPause())
        {
            this.m_State = (byte)STOKENTATE.TS_RUN;
            this.Dirty( true );
        }
    }

    public void Dirty( bool bDirty )
    {
        this.m_bDirty = bDirty;
    }

    public bool IsDirty()
    {
        return this.m_bDirty;
    }

    public void AssignOwner( int iOwner )
    {
        this.m_iOwner = iOwner;
        this.Dirty( true );
    }

    /// <summary>
    /// For example, with a length of 5, an elapsed 4.9 gives true and 5.0 gives false. With both
    /// values at their defaults of 0, the result is false until SetTimeLen is called.
    /// </summary>
    public bool CheckTimer()
    {
        if (this.m_fPassTime >= this.m_fTimeLen)
        {
            return false;
        }

        return true;
    }

    public bool CheckOwner( int iOwner )
    {
        return (this.m_iOwner == iOwner);
    }

    public void SetTimeLen( float fTimeLen )
    {
        this.m_fTimeLen = fTimeLen;
    }
    
    public void SetPassTime( float fPassTime )
    {       
       this.m_fPassTime = fPassTime;
    }

    public float GetTimeLen()
    {
        return m_fTimeLen;
    }

    /// <summary>
    /// Only the run state accumulates time; fPassTime is added as given, so a negative value
    /// reduces the elapsed time.
    /// </summary>
    public void Update( float fPassTime )
    {
        if (this.IsInvalid())
        {
            return;
        }

        if (this.IsStop())
        {
            return;
        }

        if (this.IsPause())
        {
            return;
        }

        this.m_fPassTime = this.m_fPassTime + fPassTime;
        // Dirty is set on every running update, even when fPassTime is 0.
        this.Dirty( true );

    }

}
