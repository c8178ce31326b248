/*
 * An ApplicationException that can be serialized, carries a message meant to be shown to the user
 * and can optionally wrap the underlying exception.
 */
using System;

namespace TVClockDesigner
{
  /// <summary>
  /// Исключение для предъявления пользователю.
  /// </summary>
  [Serializable]
  class ExceptionForUser : ApplicationException
  {
    internal ExceptionForUser(string message)
      : base(message)
    {
    }
    internal ExceptionForUser(string message, Exception innerException)
      : base(message, innerException)
    {
    }
  }
}
