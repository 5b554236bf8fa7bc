/*
 * Keeps a static list of Tokens and finds them by a linear scan on id. Tokens are added to the
 * list only in RecvMsg, which creates missing ids and copies received state into the local tokens.
 * The per-id wrappers forward state changes to the matching token and do nothing for unknown ids.
 * Update advances every listed token by the same elapsed time.
 */
using System.Collections;
public class TokenSystem
{
    static private ArrayList m_TokenMap = new ArrayList();

    private TokenSystem()
    {
    }

    static public Token NewToken( int iTokenID )
    {
        // A token created here is returned but not added to the list, so GetToken for that id
        // still returns null afterwards.
        Token token = TokenSystem.GetToken(iTokenID);

        if( token == null )
        {
            token = new Token(iTokenID);
        }
       
        return token;
    }

    static public Token GetToken( int iTokenID )
    {
        foreach( Token token in m_TokenMap )
        {
            // GetID is a byte, so an id above 255, such as 300, never matches.
            if (token.GetID() == iTokenID)
            {
                return token;
            }
        }

        return null;
    }

    static public void AssignOwner( byte iTokenID, byte iOwner )
    {
        Token token = TokenSystem.GetToken(iTokenID);
        if( token != null )
        {
            // The owner byte widens to int, so seats here range from 0 to 255.
            token.AssignOwner( iOwner );
        }
    }

    /// <summary>
    /// True for a running token, within its time, held by this owner.
    /// </summary>
    static public bool CheckAction( int iTokenID, int iOwner )
    {
        Token token = TokenSystem.GetToken(iTokenID);
        return token != null && token.IsRun() && token.CheckTimer() && token.CheckOwner( iOwner );
    }

    static public void Update( float fPassTime )
    {
        // The list must not change during this loop, or the ArrayList enumerator throws.
        foreach( Token token in m_TokenMap )
        {
            token.Update( fPassTime );
        }
    }

    static public void Stop( int iTokenID )
    {
        Token token = TokenSystem.GetToken(iTokenID);
        if( token != null )
        {
            token.Stop();
        }
    }

    static public void Pause( int iTokenID )
    {
        Token token = TokenSystem.GetToken(iTokenID);
        if( token != null )
        {
            token.Pause();
        }
    }

    static public void Resume( int iTokenID )
    {
        Token token = TokenSystem.GetToken(iTokenID);
        if( token != null )
        {
            token.Resume();
        }
    }

    static public void Run( int iTokenID )
    {
        Token token = TokenSystem.GetToken(iTokenID);
        if( token != null )
        {
            token.Run();
        }
    }


    static public void RecvMsg( ArrayList tokens )
    {
        //圈圈令牌的网络消息只用于每个客户端启动时同步
        //后续的令牌数据是 Host 端的结果
        foreach (Token token in tokens)
        {
            // The received objects are not stored; their state is copied into a listed token,
            // which is created and added first if the id is new. When ids repeat in one batch, the
            // last one wins.
            Token localToken = TokenSystem.GetToken(token.GetID());

            if( localToken == null )
            {
                localToken = new Token( token.GetID() );
                m_TokenMap.Add(localToken);
            }

            localToken.SerializeFrom( token );
        }
    }

    static public void FlushMsg()
    {
    }
}
