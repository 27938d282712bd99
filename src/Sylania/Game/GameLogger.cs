  /*
   * Routes log output from the game's Logger and, once Awake installs it as Unity's global log
   * handler, from Unity's Debug calls too. Each message that passes the level threshold is written
   * twice. First, a timestamped "[time][mod/cat] text" line goes to the handler that was in place
   * before Awake. Second, once SetRemote has opened a TcpConnection, the same kind of line is sent
   * as UTF-8 over TCP. TempString supplies the StringBuilder for each line, pooled on the thread
   * that ran Awake and newly allocated elsewhere; OnDestroy closes the connection and puts the
   * previous handler back.
   */
  using System.Collections;
  using System.Collections.Generic;
  using System.Text;
  using Sylania.Diagnostics;
  using Sylania.IO;
  using Sylania.Net;
  using UnityEngine;

  namespace Sylania.Game
  {
    public class GameLogger : Sylania.Diagnostics.Logger, ILogHandler
    {
      private int _threadId;
      private Coroutine _updater;

      private ELogLevel _level;

      private void Awake()
      {
        // Recorded so TempString can tell whether it runs on the thread that ran Awake; only that
        // thread borrows pooled builders.
        _threadId = System.Threading.Thread.CurrentThread.ManagedThreadId;
        // The previous handler is kept because WriteToBase writes through it; writing through
        // Debug instead would reach this handler again and recurse.
        _baseHandler = UnityEngine.Debug.unityLogger.logHandler;
        UnityEngine.Debug.unityLogger.logHandler = this;
      }

      private void OnDestroy()
      {
        if (_tcp != null)
        {
          _tcp.Clear();
          // Unsubscribed before Close, so a Closed event raised during teardown does not reach
          // _OnTcpClosed.
          _tcp.Closed -= _OnTcpClosed;
          _tcp.Close();
          _tcp = null;
        }
        // Restores the handler saved in Awake so Unity logging keeps working after this object is
        // gone.
        UnityEngine.Debug.unityLogger.logHandler = _baseHandler;
      }

      public void SetLevel(ELogLevel level)
      {
        _level = level;
      }

      public void SetRemote(string url, int port)
      {
        // WriteToRemote sends only while _tcp is non-null, so remote output starts with this
        // assignment.
        _tcp = new TcpConnection();
        _tcp.Closed += _OnTcpClosed;
        _tcp.Connect(url, port);
        _updater = StartCoroutine(_UpdateConnection());
      }

      [System.Diagnostics.DebuggerHidden]
      private IEnumerator _UpdateConnection()
      {
        // Waits one frame, then clears the handle so _OnTcpClosed finds nothing to stop.
        yield return 1;
        _updater = null;
      }

      /// <summary>
      /// Stops the coroutine started in SetRemote if it is still waiting.
      /// </summary>
      private void _OnTcpClosed()
      {
        if (_updater != null)
        {
          StopCoroutine(_updater);
          _updater = null;
        }
      }

      /// <summary>
      /// Borrows a StringBuilder for one message; it must be disposed, as the using blocks here do,
      /// so a pooled builder goes back to StringUtils.
      /// </summary>
      public struct TempString : System.IDisposable
      {
        public TempString(GameLogger logger)
        {
          if (System.Threading.Thread.CurrentThread.ManagedThreadId == logger._threadId)
          {
            _isMainThread = true;
            _sb = StringUtils.GetBuilder();
          }
          else
          {
            // Off the recorded thread a new builder is allocated and Dispose leaves it alone, so
            // the pool is only touched from one thread.
            _isMainThread = false;
            _sb = new System.Text.StringBuilder();
          }
        }

        public string Format(string fmt, params object[] values)
        {
          if (!string.IsNullOrEmpty(fmt))
          {
            try
            {
              // A bad format string or mismatched values land in the catch, which appends a marker
              // and the exception text instead of throwing, so the caller still gets a string.
              _sb.AppendFormat(fmt, values);
            }
            catch (System.Exception ex)
            {
              _sb.Append("!!FAIL TO APPEND!!");
              _sb.Append(ex.ToString());
            }
          }
          return _sb.ToString();
        }

        public override string ToString()
        {
          return _sb.ToString();
        }

        public void Dispose()
        {
          if (_isMainThread)
          {
            StringUtils.Free(_sb);
          }
        }

        private bool _isMainThread;
        public System.Text.StringBuilder _sb;
      }

      [IFix.Core.IDTag(0)]
      protected override void Write(ELogLevel level, UnityEngine.Object ctx, string mod, string cat, string fmt, params object[] values)
      {
        // A message passes when its level compares at or above the threshold from SetLevel; until
        // SetLevel is called, _level holds the enum's default value.
        if (_level <= level)
        {
          WriteToBase(level, ctx, mod, cat, fmt, values);
          WriteToRemote(level, mod, cat, fmt, values);
        }
      }

      [IFix.Core.IDTag(1)]
      protected override void Write(ELogLevel level, UnityEngine.Object ctx, string mod, string cat, object text)
      {
        if (_level <= level)
        {
          WriteToBase(level, ctx, mod, cat, text);
          WriteToRemote(level, mod, cat, text);
        }
      }

      private static LogType Level2Type(ELogLevel level)
      {
        switch (level)
        {
          case ELogLevel.WARN:
            return LogType.Warning;
          case ELogLevel.ERROR:
            return LogType.Error;
          case ELogLevel.FATAL:
            // FATAL has no matching LogType and maps to Assert.
            return LogType.Assert;
        }
        return LogType.Log;
      }

      private static ELogLevel Type2Level(LogType logType)
      {
        switch (logType)
        {
          case LogType.Warning:
            return ELogLevel.WARN;
          case LogType.Error:
            return ELogLevel.ERROR;
          // Exception and Assert both count as FATAL; Log and any other type fall through to INFO.
          case LogType.Exception:
          case LogType.Assert:
            return ELogLevel.FATAL;
        }
        return ELogLevel.INFO;
      }

      [IFix.Core.IDTag(1)]
      private void WriteToBase(ELogLevel level, UnityEngine.Object context, string mod, string cat, object message)
      {
        using (var tmp = new TempString(this))
        {
          var tempSb = tmp._sb;
          tempSb.Append('[');
          tempSb.Append(System.DateTime.Now);
          tempSb.Append("][");
          tempSb.Append(mod);
          tempSb.Append('/');
          tempSb.Append(cat);
          tempSb.Append("] ");
          // A null message is written as the text null.
          if (message != null)
          {
            tempSb.Append(message);
          }
          else
          {
            tempSb.Append("null");
          }
          string ms = tmp.ToString();

          // The base handler takes the line as a format string with no arguments, so braces are
          // doubled to print literally: a{b} becomes a{{b}}, which formats back to a{b}.
          ms = ms.Replace("{", "{{");
          ms = ms.Replace("}", "}}");
          switch (level)
          {
            // ERROR and FATAL both reach the base handler as LogType.Error.
            case ELogLevel.ERROR:
            case ELogLevel.FATAL:
              _baseHandler.LogFormat(LogType.Error, context, ms, System.Array.Empty<object>());
              break;
            case ELogLevel.WARN:
              _baseHandler.LogFormat(LogType.Warning, context, ms, System.Array.Empty<object>());
              break;
            default:
              _baseHandler.LogFormat(LogType.Log, context, ms, System.Array.Empty<object>());
              break;
          }
        }
      }

      [IFix.Core.IDTag(0)]
      private void WriteToBase(ELogLevel level, UnityEngine.Object context, string mod, string cat, string fmt, params object[] values)
      {
        using (var tmp = new TempString(this))
        {
          var tempSb = tmp._sb;
          tempSb.Append('[');
          tempSb.Append(System.DateTime.Now);
          tempSb.Append("][");
          tempSb.Append(mod);
          tempSb.Append('/');
          tempSb.Append(cat);
          tempSb.Append("] ");
          // A null or empty format leaves only the prefix.
          if (!string.IsNullOrEmpty(fmt))
          {
            try
            {
              tempSb.AppendFormat(fmt, values);
            }
            catch (System.Exception) {} // 直接忽略就行了
          }
          string ms = tempSb.ToString();
          try
          {
            ms = ms.Replace("{", "{{");
            ms = ms.Replace("}", "}}");
            switch (level)
            {
              case ELogLevel.ERROR:
              case ELogLevel.FATAL:
                _baseHandler.LogFormat(LogType.Error, context, ms, System.Array.Empty<object>());
                break;
              case ELogLevel.WARN:
                _baseHandler.LogFormat(LogType.Warning, context, ms, System.Array.Empty<object>());
                break;
              default:
                _baseHandler.LogFormat(LogType.Log, context, ms, System.Array.Empty<object>());
                break;
            }
          }
          catch (System.Exception)
          {
            // A failure inside the base handler is rethrown as a plain exception whose message is
            // the built line.
            throw new System.Exception(ms);
          }
        }
      }

      [IFix.Core.IDTag(1)]
      private void WriteToRemote(ELogLevel level, string mod, string cat, object text)
      {
        if (_tcp == null)
        {
          return;
        }
        // The level argument is not used here; the callers have already filtered by it.
        SendLine(mod, cat, text != null ? text.ToString() : "null");
      }

      [IFix.Core.IDTag(0)]
      private void WriteToRemote(ELogLevel level, string mod, string cat, string fmt, params object[] values)
      {
        if (_tcp == null)
        {
          return;
        }
        using (var tmp = new TempString(this))
        {
          // Only the message text is formatted here, because SendLine adds the prefix; a format
          // failure sends the marker text produced by Format.
          SendLine(mod, cat, string.IsNullOrEmpty(fmt) ? string.Empty : tmp.Format(fmt, values));
        }
      }

      /// <summary>
      /// Sends one line to the remote log, in the form WriteToBase gives the base handler.
      /// </summary>
      private void SendLine(string mod, string cat, string text)
      {
        // Each record ends in a newline, so records in the stream are separated line by line.
        var line = string.Format("[{0}][{1}/{2}] {3}\n", System.DateTime.Now, mod, cat, text);
        var bytes = Encoding.UTF8.GetBytes(line);
        _tcp.Send(bytes, 0, bytes.Length);
      }

      /// <summary>
      /// Receives Unity's Debug logging once Awake installs this handler; such messages are tagged
      /// Unity/Debug and filtered by the same threshold.
      /// </summary>
      public void LogFormat(LogType logType, UnityEngine.Object context, string format, params object[] args)
      {
        ELogLevel level = Type2Level(logType);
        if (_level <= level)
        {
          WriteToBase(level, context, "Unity", "Debug", format, args);
          WriteToRemote(level, "Unity", "Debug", format, args);
        }
      }

      public void LogException(System.Exception exception, UnityEngine.Object context)
      {
        // Exceptions always log at FATAL, so they pass any threshold at or below FATAL.
        const ELogLevel level = ELogLevel.FATAL;
        if (_level <= level)
        {
          // The exception goes through the object overload, so its ToString text is what gets
          // appended.
          WriteToBase(level, context, "Unity", "Debug", exception);
          WriteToRemote(level, "Unity", "Debug", exception);
        }
      }

      /// <summary>
      /// Unity's global handler from before Awake; all local output is written through it.
      /// </summary>
      private ILogHandler _baseHandler;

      /// <summary>
      /// Null until SetRemote and again after OnDestroy; while null, remote output is off.
      /// </summary>
      private TcpConnection _tcp;
    }
  }
