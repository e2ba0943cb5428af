// Stand-in for the IntelliLock licence runtime, which can't be had: the licence object and the event
// handler types (obfuscated names) that the MVVM part's LicenseProtection and the desktop controls' LicenseRuntime name. Plain
// stand-in: the licence object holds no licence, so no licence is ever valid through it.

public class DMJHBPBOCLIPMNFDCIHCKLDLBMHPALMKDFPC
{
}

public delegate void ABJAIJENBCPDGCFFHNFNDKEELOILLNCFEPFF();

public delegate void LLNAHKLJDJLOLIJALALGIBICFJKLDIFAAPHG();
