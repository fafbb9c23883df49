// Stand-in for the Vungle SDK's AdFinishedEventArgs (global namespace): the data of a finished video.
public class AdFinishedEventArgs
{
}
