/*
 * Forwards debug drawing, logging and breaks to UnityEngine.Debug only when Debug.isDebugBuild is
 * true, which holds in the Editor and in development builds. Unqualified Debug calls in files that
 * import UnityEngine resolve to this class, because a type in the global namespace is found before
 * types from imported namespaces. Arguments are still evaluated by the caller in release builds,
 * so string building such as "timelimit:" + value runs even though nothing is logged.
 */
using UnityEngine;

//	Debugのステートメントはリリースでは処理を行わない
public static class Debug {
    public static void Break() {
        if( IsEnable() ) {
            UnityEngine.Debug.Break();
        }
    }
    
    public static void DrawLine( Vector3 start, Vector3 end ) {
        if( IsEnable() ) {
            UnityEngine.Debug.DrawLine( start, end );
        }
    }
    
    public static void DrawLine( Vector3 start, Vector3 end, Color color ) {
        if( IsEnable() ) {
            UnityEngine.Debug.DrawLine( start, end, color );
        }
    }
    
    public static void DrawLine( Vector3 start, Vector3 end, Color color, float duration ) {
        if( IsEnable() ) {
            UnityEngine.Debug.DrawLine( start, end, color, duration );
        }
    }
    
    public static void DrawLine( Vector3 start, Vector3 end, Color color, float duration, bool depthTest ) {
        if( IsEnable() ) {
            UnityEngine.Debug.DrawLine( start, end, color, duration, depthTest );
        }
    }
    
    public static void DrawRay( Vector3 start, Vector3 dir ) {
        if( IsEnable() ) {
            UnityEngine.Debug.DrawRay( start, dir );
        }
    }
    
    public static void DrawRay( Vector3 start, Vector3 dir, Color color ) {
        if( IsEnable() ) {
            UnityEngine.Debug.DrawRay( start, dir, color );
        }
    }
    
    public static void DrawRay( Vector3 start, Vector3 dir, Color color, float duration ) {
        if( IsEnable() ) {
            UnityEngine.Debug.DrawRay( start, dir, color, duration );
        }
    }
    
    public static void DrawRay( Vector3 start, Vector3 dir, Color color, float duration, bool depthTest ) {
        if( IsEnable() ) {
            UnityEngine.Debug.DrawRay( start, dir, color, duration, depthTest );
        }
    }
    
    public static void Log( object message ) {
        if( IsEnable() ) {
            UnityEngine.Debug.Log( message );
        }
    }
    
    public static void Log( object message, UnityEngine.Object context ) {
        if( IsEnable() ) {
            UnityEngine.Debug.Log( message, context );
        }
    }
    
    public static void LogWarning( object message ) {
        if( IsEnable() ) {
            UnityEngine.Debug.LogWarning( message );
        }
    }
    
    public static void LogWarning( object message, UnityEngine.Object context ) {
        if( IsEnable() ) {
            UnityEngine.Debug.LogWarning( message, context );
        }
    }
    
    public static void LogError( object message ) {
        if( IsEnable() ) {
            UnityEngine.Debug.LogError( message );
        }
    }
    
    public static void LogError( object message, UnityEngine.Object context ) {
        if( IsEnable() ) {
            UnityEngine.Debug.LogError( message, context );
        }
    }
    
    static bool IsEnable() {
        return UnityEngine.Debug.isDebugBuild;
    }
}
