namespace FendeVel.Platform.General
{
    /// <summary>
    /// ConfigPropertyProcesser - sets the brace and quote flags on each processed property
    /// </summary>
    public class ConfigPropertyProcesser : IProcesser<ConfigProperty>
    {
      /// <summary>
      /// Static settings, shared by every processor instance; changing them affects all later
      /// Process calls.
      /// </summary>
      private static bool s_useBraces = false;
      private static bool s_useQuotes = true;

      public static bool UseQuotes
      {
        get { return s_useQuotes; }
        set { s_useQuotes = value; }
      }

      public static bool UseBraces
      {
        get { return s_useBraces; }
        set { s_useBraces = value; }
      }

      public void Process(ConfigProperty element)
      {
        element.UseBraces = UseBraces;
        element.UseQuotes = UseQuotes;
      }
    }
}//namespace
