// Stand-in for Stan's Assets' AndroidDialog (a native dialog box): the game only names it as a field's type.
public class AndroidDialog { }
