// Stand-in for the third-party sequencer's namespace, which CrossServerWar4ViewScript imports and doesn't use.
namespace WellFired { }
