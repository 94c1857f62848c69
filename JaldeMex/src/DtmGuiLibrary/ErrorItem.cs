using System;

namespace JaldeMex.DtmGuiLibrary
{
  /// <summary>
  /// An error, warning or information carried as a return value; null means no error.
  /// </summary>
  public class ErrorItem
  {
    public enum Level
    {
      Info,
      Warning,
      Error
    }

    private string message;
    private Level errorLevel = Level.Error;

    public ErrorItem(string message)
    {
      this.message = message;
    }

    public ErrorItem(Level level)
    {
      this.errorLevel = level;
    }

    public string Message
    {
      get { return message; }
    }

    public Level ErrorLevel
    {
      get { return errorLevel; }
      set { errorLevel = value; }
    }

    public static implicit operator bool(ErrorItem errorItem)
    {
      return !ReferenceEquals(errorItem, null);
    }

    /// <summary>
    /// Combines two items: the messages are joined line by line and the higher level is kept.
    /// A null operand gives the other one.
    /// </summary>
    public static ErrorItem operator +(ErrorItem first, ErrorItem second)
    {
      if (ReferenceEquals(first, null))
      {
        return second;
      }
      if (ReferenceEquals(second, null))
      {
        return first;
      }
      string text = first.message == null ? second.message
        : second.message == null ? first.message : first.message + Environment.NewLine + second.message;
      ErrorItem sum = new ErrorItem(text);
      sum.errorLevel = (Level)Math.Max((int)first.errorLevel, (int)second.errorLevel);
      return sum;
    }

    public override string ToString()
    {
      return message ?? errorLevel.ToString();
    }
  }
}
