namespace DalveRen {

  /// <summary>
  /// Enumeration that describes the state of the server
  /// </summary>
  public enum SERVER_STATUS {
    /// <summary>
    /// UNKNOWN comes first, so it is value 0 and the default for an unset SERVER_STATUS.
    /// </summary>
    UNKNOWN,
    STOPPED,
    RUNNING
  }

  /// <summary>
  /// Enumeration that lists the different types that can be displayed in the internal navigation tree
  /// </summary>
  public enum NODE_TYPE {
    /// <summary>
    /// Values follow declaration order, so inserting or reordering members changes stored numbers.
    /// </summary>
    LOCAL,
    MIGRATION,
    SERVER,
    LICENSE_LOCAL,
    LICENSE_REMOTE,
    RIGHTS_REMOTE,
    RIGHTS_LOCAL,
    LOGGING_REMOTE,
    PROFILES_GROUPS,
    PROFILES_LOCAL,
    PROFILES_REMOTE,
    D_VARIABLE_LOCAL,
    C_VARIABLE_REMOTE,
    G_VARIABLE_REMOTE,
    C_VARIABLE_LOCAL,
    G_VARIABLE_LOCAL
  }
}
