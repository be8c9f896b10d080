namespace Stimulsoft.Client.Web {
    /// <summary>
    /// HTTP verb of a request; numeric values are fixed and can be stored or sent.
    /// </summary>
    public enum HttpMethod : int {
        
        /// <summary>
        /// The enum member is a GET request.
        /// </summary>
        GET = 0,
        
        /// <summary>
        /// The enum member is a POST request.
        /// </summary>
        POST = 1,
        
        /// <summary>
        /// The enum member is a PUT request.
        /// </summary>
        PUT = 2,
        
        /// <summary>
        /// The enum member is a DELETE request.
        /// </summary>
        DELETE = 3,
    }
    
    /// <summary>
    /// The localization file of the Viewer and Design Client.
    /// </summary>
    public enum DorlaRelClientLocalization : int {
        
        /// <summary>
        /// English
        /// </summary>
        En = 0,
        
        /// <summary>
        /// Russian
        /// </summary>
        Ru = 1,
    }
    
    /// <summary>
    /// The color set of the user interface of the Viewer and Designer components.
    /// </summary>
    public enum DorlaRelClientThemeColorScheme : int {
        
        /// <summary>
        /// White color set of the user interface
        /// </summary>
        Office2013White = 0,
        
        /// <summary>
        /// Light-gray color set of the user interface
        /// </summary>
        Office2013LightGray = 1,
        
        /// <summary>
        /// Darkish-gray color set of the user interface
        /// </summary>
        Office2013DarkGray = 2,
        
        /// <summary>
        /// Dark-gray color set of the user interface
        /// </summary>
        Office2013VeryDarkGray = 3,
    }
    
    /// <summary>
    /// The base style of the user interface of the Viewer and Designer components.
    /// </summary>
    public enum DorlaRelClientThemeStyle : int {
        
        /// <summary>
        /// Numbering starts at 1, so 0 is no valid style; values are fixed and must not be
        /// renumbered.
        /// </summary>
        Blue = 1,
        
        Violet = 2,
        
        Carmine = 3,
        
        Teal = 4,
        
        Green = 5,
        
        Orange = 6,
        
        Purple = 7,
    }
}
