// Stand-in for the iOS native rate dialog plug-in: the result its rate pop-up answers with.
public enum IOSDialogResult { RATED, REMIND, DECLINED }
