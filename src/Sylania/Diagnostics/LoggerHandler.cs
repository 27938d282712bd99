  /*
   * Declares an empty LoggerHandler class with no members or behavior.
   */
  using UnityEngine;

  namespace Sylania.Diagnostics
  {
    public class LoggerHandler
    {
    }
  }
