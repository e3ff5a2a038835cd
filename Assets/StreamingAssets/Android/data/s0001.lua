-- 戰鬥流程: 登場, 行動前, 每回合開始 (超過 20 回合撤退)
function s_init(t)
  return {}
end

function s_start(t)
  return {}
end

function s_roundBegin()
  if sys_round > 20 then
    return {is_continue = 0}
  end
  return {is_continue = 1}
end
