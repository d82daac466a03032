/// <summary>
/// Restarts the hero's timer, persistent cure, skill liberator and standing pose, then hands over
/// to Stay on the first executeState that runs after entry.
/// </summary>
public class HeroState_Aid : BaseState<Hero>
{
    private bool hasEntered;

    public override void enterState(Hero pStateEnt)
    {
        // Cleared first and set only after the whole setup, so executeState sees true only once
        // entry has completed.
        hasEntered = false;
        pStateEnt.timeManager.startTimer();
        pStateEnt.startPersistentCure();
        pStateEnt.skillManager.resetLiberator();
        pStateEnt.actionManager.stand();
        hasEntered = true;
    }

    public override void executeState(Hero pStateEnt)
    {
        if (hasEntered)
        {
            // Cleared before changeState so the switch to Stay is requested only once per entry.
            hasEntered = false;
            pStateEnt.stateManager.changeState(HeroStateType.Stay);
        }
    }

    public override void exitState(Hero pStateEnt)
    {
        
    }
}
