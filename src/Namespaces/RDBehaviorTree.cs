// Named only by the using lines of SkillController.cs; no type of the game lives here.
namespace RDBehaviorTree
{
}
