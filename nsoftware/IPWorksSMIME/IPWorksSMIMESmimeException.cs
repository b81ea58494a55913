using System;

namespace nsoftware.IPWorksSMIME {
/// <exclude/>
/// <summary>
/// The exception that is thrown when a component error occurs.
///
/// <para/>The IPWorksSMIMESmimeException type represents errors originating from the IP*Works! S/MIME component.
/// <para/>The Message property of the exception contains the description of the error.
/// <para/>The Code property contains the error code. Errors from S/MIME properties and methods are in the SMIME range.
/// </summary>
[Serializable]
public class IPWorksSMIMESmimeException : IPWorksSMIMEException {
  public IPWorksSMIMESmimeException() : base() {}
  public IPWorksSMIMESmimeException(String msg) : base(msg) {}
  public IPWorksSMIMESmimeException(String msg, System.Exception e) : base(msg, e) {}
  /// <summary>
  /// This deserialization constructor is needed so the exception can be rebuilt after it crosses a
  /// serialization boundary.
  /// </summary>
  protected IPWorksSMIMESmimeException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) 
      : base(info, context) {}
  /// <summary>
  /// Callers must hold serialization formatter permission. This type adds no state, so the call
  /// only forwards to the base.
  /// </summary>
  [System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter  = true)]
  public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {
    base.GetObjectData(info, context);
  }
  /// <summary>
  /// Builds the exception from an internal ipm80go error. Only code inside the library can call it.
  /// </summary>
  internal IPWorksSMIMESmimeException(nsoftware.core.ipm80go e) : base(e) { }
}
}
