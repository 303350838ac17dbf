using System;

/// <summary>
/// Error code with optional override text, shown as a localisation key or as a name.
/// </summary>
public class ErrorCodeDetails
{
    public int code;
    public bool mayRequireReinstall = false;

    // Overriden Text
    private string overrideText = null;

    /// <summary>
    /// Creates a generic error.
    /// </summary>
    private ErrorCodeDetails(int errorCode)
    {
        code = errorCode;
    }

    //------------------------------------------
    // Factory constructor
    //------------------------------------------

    /// <summary>
    /// Creates a generic error.
    /// </summary>
    public static ErrorCodeDetails CreateDetails(int errorCode)
    {
        return new ErrorCodeDetails(errorCode);
    }

    /// <summary>
    /// Creates a generic error.
    /// </summary>
    public static ErrorCodeDetails CreateDetails(ErrorCode errorCode)
    {
        return new ErrorCodeDetails((int)errorCode);
    }  
    
    /// <summary>
    /// Stringify Error, used by Analytics.
    /// </summary>
    public override string ToString()
    {
        return "[" + code + "]";
    }

    // -------------------------------------
    // Error display handler
    // -------------------------------------

    public string GetFriendlyText()
    {
        // Example: code 12 gives "ErrorCode12", or "RestartOrReinstall12" when a reinstall may be
        // needed.
        string prefix = (mayRequireReinstall ? "RestartOrReinstall" : "ErrorCode");
        return prefix + code;
    }

    /// <summary>
    /// Caches an override text as a string
    /// </summary>
    /// <param name="text"></param>
    /// <returns></returns>
    public string SetOverrideText(string text)
    {
        overrideText = text;
        return text;
    }

    /// <summary>
    /// Gets a cached override string. Falls back on passed string if no cached value is present.
    /// </summary>
    /// <param name="fallback"></param>
    /// <returns></returns>
    public string GetOverrideText(string fallback)
    {
        // An empty override counts as unset, so the fallback is returned.
        return !String.IsNullOrEmpty(overrideText) ? overrideText : fallback;
    }

    // --------------------------------
    // Utils
    // --------------------------------

    /// <summary>
    /// Convert an error to a hashcode to use as an error code.
    /// </summary>
    public static int GetHashFromError(string logString)
    {
        //grab the first n characters from the error
        string condition = String.Empty;
        if (logString.Length > 10)
        {
            condition = logString.Substring(0, 10);
        }
        else
        {
            condition = logString;
        }

        //generate a hash from the erro substring
        int hash = condition.GetHashCode();

        //chomp down the hash until it can fit in the desired range
        while (System.Math.Abs(hash) >= 1000)
        {
            // Integer division shrinks the value while keeping its sign; Abs afterwards makes it
            // positive.
            hash /= 10;
        }

        //ensure our chomped hashes are all positive
        hash = System.Math.Abs(hash);
        //fit our hashes into the 5 middle digits of the error range
        const int errorMultiplier = 100000;
        hash *= errorMultiplier;

        //grab the full error string hash
        int secondHash = logString.GetHashCode();

        //chomp down the hash until it can fit in the desired range
        while (System.Math.Abs(secondHash) >= 10000)
        {
            secondHash /= 10;
        }

        //ensure our chomped hashes are all positive
        secondHash = System.Math.Abs(secondHash);

        const int errorBaseline = 900000000;

        return errorBaseline + hash + secondHash;
    }

    // ----------------------------------------
    // Stringifiers
    // ---------------------------------------

    public string GetErrorName()
    {
        if (Enum.IsDefined(typeof(ErrorCode), code))
        {
            return ((ErrorCode)(code)).ToString();
        }
        else
        {
            // Undefined negative codes are treated as server errors, other undefined codes as
            // unknown.
            if (code < 0)
            {
                return "ServerError";
            }
            return "UnknownError";
        }
    }
}
