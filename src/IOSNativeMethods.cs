///file IOSNativeMethods.cs


public class IOSNativeMethods 
{
    
}
