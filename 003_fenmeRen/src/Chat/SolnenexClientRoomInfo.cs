namespace fenmeRen.Chat {
  /// <summary>
  /// A customer's room as the consultant's waiting room lists it: what ConsultingListener hands
  /// to the chat room it opens.
  /// </summary>
  public class SolnenexClientRoomInfo
  {
  }
}
